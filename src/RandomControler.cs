/*
 * Wraps UnityEngine.Random for integer and float ranges and produces random points on a flat disc
 * around a centre, keeping the centre's y. GetSpreadPointsInDisc divides the disc into eight
 * regions, four 90-degree quadrants each split into an inner and an outer ring. It draws each
 * point's region with weights that shrink as regions fill, which spreads the points across the
 * disc.
 */
using Common.Base;
using UnityEngine;
using Common.Tools;

using System;
using System.Collections.Generic;


//随机数控制器
public class RandomControler : Singleton<RandomControler>
{

    public RandomControler()
    {

    }

    //获得一个左闭右开的随机值
    public int GetARandomValue(int a, int b)
    {
        // Unity's int Range excludes b.
        return UnityEngine.Random.Range(a, b);

    }
    public float GetARandomValue(float a, float b)
    {
        // Unity's float Range can return either end.
        return UnityEngine.Random.Range(a, b);
    }

    public Vector3 GetARandomPointInDisc(Vector3 centre, float radius)
    {
        float r = GetARandomValue(0.0f, radius);
        // This calls the int overload, so the angle is a whole degree from 0 to 359.
        float angle = GetARandomValue(0, 360);
        float rad = angle * Mathf.Deg2Rad;
        Vector3 Pos = new Vector3();

        Pos.x = centre.x + r * Mathf.Cos(rad);
        Pos.z = centre.z + r * Mathf.Sin(rad);
        Pos.y = centre.y;

        return Pos;
    }

    public List<Vector3> GetSpreadPointsInDisc(Vector3 centre, float radius, int number)
    {
        List<Vector3> pointsList = new List<Vector3>();
        // Each region starts with number/8+1 slots, so the total always exceeds number and no draw
        // finds every region empty, e.g. 10 points give 2 slots each, 16 in all.
        int k = number / 8 + 1;
        int[] nums = new int[8];
        for (int i = 0; i < nums.Length; i++)
        {
            nums[i] = k;
        }
        // radius/1.414 is about 0.707 of the radius, which splits the disc into inner and outer
        // parts of equal area, e.g. radius 500 gives about 353.6.
        float m = radius / 1.414f * 1f;
        for (int i = 0; i < number; i++)
        {
            int n = 0;
            for (int j = 0; j < nums.Length; j++)
            {
                n = n + nums[j];
            }

            // Picks a region with probability proportional to its remaining slots, then uses up
            // one slot of that region.
            int r = GetARandomValue(0, n);

            int indexFour = 0;
            int temp1 = 0;
            for (int j = 0; j < nums.Length; j++)
            {
                temp1 = temp1 + nums[j];
                if (temp1 > r)
                {
                    indexFour = j;
                    nums[j]--;
                    break;
                }
            }
            float radiusTemp = 0;
            // Regions 0 to 3 fall in the inner ring and 4 to 7 in the outer ring.
            if (indexFour / 4 == 0)
            {
                radiusTemp = GetARandomValue(0, m);
            }
            else
            {
                radiusTemp = GetARandomValue(m, radius);
            }
            // index%4 picks the quadrant, and the int overload adds a whole-degree offset from 0
            // to 89.
            float angle = GetARandomValue(0, 90) + indexFour % 4 * 90;
            float rad = angle * Mathf.Deg2Rad;
            Vector3 Pos = new Vector3();

            Pos.x = centre.x + radiusTemp * Mathf.Cos(rad);
            Pos.z = centre.z + radiusTemp * Mathf.Sin(rad);
            Pos.y = centre.y;
            pointsList.Add(Pos);
        }
        return pointsList;
    }


    public override void OnUninitSingleton()
    {
    }
}
