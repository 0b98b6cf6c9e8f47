/*
 * Drives the tutorial overlay: it points a shared pointer at a UI element or a world object, hides
 * it again, and shows a speech panel. The character image, board and text layout of that panel are
 * set by a tag prefix in the message. The pointer's RectTransform is moved here and also handed to
 * its GuideArrowImg component, which sizes the highlight and bobs the arrow relative to that
 * position. As a MonoSingleton it is reached through GetInstance, for example by
 * GuideWordController. The Inspector region holds scene-tuned camera, army and dragon values.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Tools;
using System.Globalization;

/// <summary>
/// 引导界面控制组件
/// </summary>
public class GuideCanvasController : Common.Base.MonoSingleton<GuideCanvasController>
{
    #region Inspector
    /// <summary>
    /// 指向目标的箭头UI
    /// </summary>
    public RectTransform ArrowImage;
    /// <summary>
    /// 需要包含箭头图片和牌子图片（发光圆圈，发光方框，牌子）
    /// </summary>
    public GameObject ImagedMessagePanel;
    /// <summary>
    /// 角色图
    /// </summary>
    public Image CharacterImage;
    /// <summary>
    /// 白板的strip图
    /// </summary>
    public AtlasImage WordBack;
    /// <summary>
    /// 台词
    /// </summary>
    public Text WordText;
    /// <summary>
    /// 文字板
    /// </summary>
    public Image WordPanel;
    /// <summary>
    /// 进攻部队朝向
    /// </summary>
    public int AttackPawnInitAngle = 0;
    /// <summary>
    /// 防御部队朝向
    /// </summary>
    public int DefensePawnInitAngle = 0;
    /// <summary>
    /// Camera target positions and move durations for individual tutorial steps; all default to
    /// zero until set in the Inspector.
    /// </summary>
    public Vector3 CameraTarPosAfterBuildingCreate = Vector3.zero;
    public float CameraMoveTimeAfterBuildingCreate = 0f;
    public Vector3 CameraTarPosBeforeSkill = Vector3.zero;
    public Vector3 CameraTarPosAfterSkill = Vector3.zero;
    public Vector3 CameraTarPosBeforeBattle = Vector3.zero;
    public Vector3 SkillPosForForDefenseFight = Vector3.zero;
    public int SkillIDForDefenseFight = 0;
	public float CameraMoveTimeForEnterScene = 0f;
    public Vector3 CameraStartPosForEnterScene = Vector3.zero;
    public Vector3 CameraEndPosForEnterScene = Vector3.zero;
	public Vector3[] PlaceArmyPos;
    public float WaitTime1ForMoveCamera = 0f;
    public float CameraMoveTimeAfterFirstPlaceArmy = 0f;
    public Vector3 CameraMoveEndPosAfterFirstPlaceArmy = Vector3.zero;
    public float WaitTime2ForMoveCamera = 0f;
    public float CameraMoveTimeAfterSecondPlaceArmy = 0f;
    public Vector3 CameraMoveEndPosAfterSecondPlaceArmy = Vector3.zero;
    public Vector3 SkillPosForFight = Vector3.zero;
    public float CameraMoveTimeAfterBarrackTrigger = 0f;
    public Vector3 CameraMoveEndPosAfterBarrackTrigger = Vector3.zero;
    public float CameraMoveTimeAfterBarracProgressFlash = 0f;
    public Vector3 CameraMoveEndPosAfterBarracProgressFlash = Vector3.zero;
    public float WaitTimeAfterThirdPlaceArmy;
    public float CameraMoveTimeAfterThirdPlaceArmy = 0f;
    public Vector3 CameraMoveEndPosAfterThirdPlaceArmy = Vector3.zero;
    public float CameraMoveTimeAfterBarrackDestroy = 0f;
    public Vector3 CameraMoveEndPosAfterBarrackDestroy = Vector3.zero;
    public float CameraMoveTimeBeforeMyDragonAppear = 0f;
    public Vector3 CameraMoveEndPosBeforeMyDragonAppear = Vector3.zero;
    public float WaitTimeAfterEnemyArmyAppear = 0f;
    public int MyDragonID = 0;
    public Vector3 MyDragonAppearPos = Vector3.zero;
    public Vector3 MyDragonSkillPos = Vector3.zero;
    public string DragonAppearEffect;
    public float DragonAppearEffectPersistTime = 0f;
    public float WaitTimeAfterDragonAppear = 0f;

    #endregion
    /// <summary>
    /// 指定UI箭头
    /// </summary>
    /// <param name="target"></param>
    /// <param name="rotation"></param>
    /// <param name="dependOn"></param>
    /// <param name="type"></param>
    public void ArrowUI(GameObject target, Vector3 rotation, int dependOn, BelongToObjectType type = BelongToObjectType.UIRect)
    {
        // Util.GetUIPosition converts the target's world position, which is its pivot, into an
        // anchored position through the UI camera.
        ArrowImage.anchoredPosition = Util.GetUIPosition(target.transform.position, Common.Base.MonoSceneSingleton<UICamera>.GetInstance().GetCamera());
        ArrowImage.gameObject.SetActive(true);
        // SetTargetButton places the child arrow and the highlight relative to this pointer.
        // SetFingersTrue then shows the arrow for every type except Tip.
        ArrowImage.GetComponent<GuideArrowImg>().SetTargetButton(target, type, dependOn);
        ArrowImage.GetComponent<GuideArrowImg>().SetFingersTrue(!(type == BelongToObjectType.Tip));
        ArrowUIRotation(rotation);
        // The pointer sits on the pivot and is shifted back to the rect's centre by (pivot − 0.5)
        // × size. For example, pivot (0, 1) on a 200x80 rect gives (−100, 40), so subtracting it
        // moves the pointer 100 right and 40 down.
        Vector2 Anchor = target.GetComponent<RectTransform>().pivot;
        Vector3 scale = target.transform.lossyScale;
        float width = target.GetComponent<RectTransform>().rect.width;
        float height = target.GetComponent<RectTransform>().rect.height;
        Vector2 off = Anchor - new Vector2(0.5f, 0.5f);
        Vector3 temp = new Vector3(off.x * width, off.y * height, 0);
        ArrowImage.transform.localPosition -= temp;
    }
    /// <summary>
    /// 让箭头旋转
    /// </summary>
    /// <param name="rotation"></param>
    private void ArrowUIRotation(Vector3 rotation)
    {
        ArrowImage.transform.localRotation = Quaternion.Euler(rotation);
    }
    /// <summary>
    /// 指向目标手指
    /// </summary>
    /// <param name="target"></param>
    public void ArrowThreeD(GameObject target)
    {
        // World targets get no rotation, a visible arrow and no highlight frame, unlike ArrowUI.
        ArrowImage.transform.localRotation = Quaternion.Euler(Vector3.zero);
        ArrowImage.GetComponent<GuideArrowImg>().SetFingersTrue();//这里手指显示
        // The main camera's screen point is turned into a pixel offset from the screen centre.
        // Screen.width / 2 is integer division, so an odd size drops the half pixel.
        Vector3 temp = Camera.main.WorldToScreenPoint(target.transform.position);
        float posX = temp.x - Screen.width / 2;
        float posY = temp.y - Screen.height / 2;

        // The offset is divided by a factor against a 960x640 reference: height/640 when the
        // screen is at least 1.5 times as wide as it is tall, width/960 otherwise. For example,
        // 1920x1080 gives 1.6875, so a point 400 px right of centre becomes about 237 units;
        // 1024x768 gives about 1.067.
        float ratio = (float)Screen.height / 640;
        if ((Screen.width / (float)Screen.height) < 1.5f)
            ratio = (float)Screen.width / 960;

        ArrowImage.anchoredPosition = new Vector2(posX/ratio,posY/ratio);

        ArrowImage.gameObject.SetActive(true);
        ArrowImage.GetComponent<GuideArrowImg>().SetRectAndCircleFalse();
    }
    /// <summary>
    /// 让箭头消失
    /// </summary>
    public void ClearArrow()
    {
        // Hides the pointer, its highlight frames and the speech panel together.
        // HideAlertIf(false) does nothing while this controller's object is inactive.
        ArrowImage.gameObject.SetActive(false);
        ArrowImage.GetComponent<GuideArrowImg>().SetRectAndCircleFalse();
        HideAlertIf(false);
    }

    public void DragFinger(Vector3 startPos,Vector3 endPos,float dis)
    {

    }

    public void ShowAlert(string str)
    {
        // Only strings starting with "[#" change anything. The part up to the first ']' holds
        // '#'-separated key=value pairs, and the rest is the text. For example,
        // "[#isx=1.2#wpy=130]Hello" sets the character's x scale to 1.2, the panel's y position to
        // 130 and the text to Hello.
        if (str.Length > 2 && str.Substring(0, 2) == "[#")
        {
            // Without a ']', IndexOf returns −1 and Substring gets a negative length, which
            // throws. A pair without '=' makes vals[1] throw as well.
            int Index = str.IndexOf("]");
            string[] Args = str.Substring(2, Index - 2).Split('#');

            // Current scales and positions are the starting values, so keys left out keep the
            // present layout. wpx and wpy start from WordBack's anchored position but are written
            // to WordPanel.
            Vector3 iScale = CharacterImage.rectTransform.localScale;
            Vector3 iPos = CharacterImage.rectTransform.anchoredPosition;
            Vector3 wScale = WordBack.rectTransform.localScale;
            Vector3 wPos = WordBack.rectTransform.anchoredPosition;

            for (int i = 0; i < Args.Length; i++)
            {
                string[] vals = Args[i].Split('=');
                if (vals[0] == "img")
                {
                    // img=-1 hides the character. Any other value only resizes the current sprite
                    // to its native size, and nothing here shows the image again once hidden.
                    if (vals[1] == "-1")
                        CharacterImage.gameObject.SetActive(false);
                    else
                    {
                        CharacterImage.SetNativeSize();
                    }
                }
                // Values parse with the invariant culture, so the decimal separator is a dot
                // whatever the device locale; a malformed number throws FormatException.
                if (vals[0] == "isx")
                    iScale.x = float.Parse(vals[1], CultureInfo.InvariantCulture);
                if (vals[0] == "isy")
                    iScale.y = float.Parse(vals[1], CultureInfo.InvariantCulture);
                if (vals[0] == "ipx")
                    iPos.x = float.Parse(vals[1], CultureInfo.InvariantCulture);
                if (vals[0] == "ipy")
                    iPos.y = float.Parse(vals[1], CultureInfo.InvariantCulture);
                if (vals[0] == "wsx")
                    wScale.x = float.Parse(vals[1], CultureInfo.InvariantCulture);
                if (vals[0] == "wsy")
                    wScale.y = float.Parse(vals[1], CultureInfo.InvariantCulture);
                if (vals[0] == "wpx")
                    wPos.x = float.Parse(vals[1], CultureInfo.InvariantCulture);
                if (vals[0] == "wpy")
                    wPos.y = float.Parse(vals[1], CultureInfo.InvariantCulture);
                if (vals[0] == "wimg")
                {
                    WordBack.spriteName = vals[1];
                }
                
                // These writes run after every pair, so the final layout reflects all pairs once
                // the loop ends. Split always returns at least one element, so even "[#]" reaches
                // this point and shows the panel.
                CharacterImage.rectTransform.localScale = iScale;
                CharacterImage.rectTransform.anchoredPosition = iPos;

                WordBack.rectTransform.localScale = wScale;

                WordPanel.rectTransform.localPosition = wPos;
                WordText.text = str.Substring(Index + 1);
                // The text box follows the board scale: 314.16 by 199 at scale 1. Abs keeps a
                // mirrored board with wsx=-1 at 314.16 wide, and wsx=1.5 gives about 471.
                WordText.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Mathf.Abs(314.16f * wScale.x));
                WordText.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Mathf.Abs(199f * wScale.y));

                ImagedMessagePanel.SetActive(true);
            }
        }
    }

    public void HideAlertIf(bool pbool)
    {
        // Sets the panel's active state to pbool only while this controller's own object is
        // active; otherwise the call is ignored.
        if (gameObject != null && gameObject.activeSelf)
        {
            if (ImagedMessagePanel != null)
                ImagedMessagePanel.gameObject.SetActive(pbool);
        }
    }
}
