/*
 * Copies the text of an input field attached to the selected building into that building whenever
 * the field changes. For BingYing buildings the text becomes the barrack's camp ID. For Trap1 to
 * Trap10 buildings it becomes the trap data's Quality. Nothing happens when no building is
 * selected.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

public class CampIDInput : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnValueChanged()
    {
        GameObject curSelectedBuilding = BuildingEditor.GetInstance().GetCurSelectedBuilding();
        if (curSelectedBuilding == null)
        {
            return;
        }
        MapBuilding mapBuilding = curSelectedBuilding.GetComponent<Building>().GetBuildingData();

        if (mapBuilding.CreateableType == MapBuildingCreateableType.BingYing)
        {
            string firstCharText = curSelectedBuilding.GetComponent<AttachmentRender>().GetInputCampIDPanel().transform.FindChild("InputField").gameObject.GetComponent<InputField>().text;
            // Empty text is skipped. Any other text goes straight to Int32.Parse, so it must be a
            // whole number within Int32 range.
            if (!string.IsNullOrEmpty(firstCharText))
            {
                curSelectedBuilding.GetComponent<BarrackController>().SetCampID(Int32.Parse(firstCharText));
            }
        }
        else if (mapBuilding.CreateableType >= MapBuildingCreateableType.Trap1 && mapBuilding.CreateableType <= MapBuildingCreateableType.Trap10)
        {
            // The range test relies on the enum's numeric order, so every value declared between
            // Trap1 and Trap10 counts as a trap here.
            string firstCharText = curSelectedBuilding.GetComponent<AttachmentRender>().GetInputTotemOrPitfallQualityPanel().transform.FindChild("InputField").gameObject.GetComponent<InputField>().text;
            if (firstCharText != string.Empty)
            {
                (mapBuilding as TrapAndStatueBase).Quality = Int32.Parse(firstCharText);
            }
        }

    }
}
