/*
 * Checks that Util.DeepCopy gives an ArmyData equal in id, start position and side, with a patrol
 * array separate from the source's.
 */
using UnityEngine;
using Xunit;

public class DeepCopyTests
{
    [Fact]
    public void ArmyDataCopyIsEqualAndIndependentVectorsIncluded()
    {
        ArmyData army = new ArmyData();
        army.id = 7;
        army.startPos = new Vector3(1f, 2f, 3f);
        army.patrolPath = new Vector3[] { new Vector3(4f, 5f, 6f) };
        army.mSide = ArmySide.Attack;

        ArmyData copy = Util.DeepCopy<ArmyData>(army);
        // Changing the copy's point must leave army.patrolPath[0] as it was, which the last assert
        // checks.
        copy.patrolPath[0] = Vector3.zero;

        Assert.Equal(7, copy.id);
        Assert.Equal(new Vector3(1f, 2f, 3f), copy.startPos);
        Assert.Equal(ArmySide.Attack, copy.mSide);
        Assert.Equal(new Vector3(4f, 5f, 6f), army.patrolPath[0]);
    }
}
