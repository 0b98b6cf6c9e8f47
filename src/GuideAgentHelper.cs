/// <summary>
/// 引导代理记录：a guide step waiting to be sent again, with its value (a rotation for type 0, a
/// container index for type 1).
/// </summary>
public class GuideAgentHelper
{
    public GuideStepInfo info;
    public int value;
    public int type;

    public GuideAgentHelper(GuideStepInfo info, int value, int type)
    {
        this.info = info;
        this.value = value;
        this.type = type;
    }
}
