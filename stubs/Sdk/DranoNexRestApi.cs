// Stand-in for the DranoNexRestApi analytics and cross-sell REST SDK: accepts every report and
// popup request and does nothing visible, as on a device without the SDK.
public static class DranoNexRestApi
{
    public static void XSellPopupAPI()
    {
    }

    public static void ReXSellPopupAPI()
    {
    }

    public static void UserAccess()
    {
    }

    public static void Level()
    {
    }

    public static void Life(string life)
    {
    }

    public static void Currency()
    {
    }

    public static void FacebookConnect()
    {
    }

    public static void Heartbeat(int intervalSeconds)
    {
    }

    public static void ChangeGuid(string guid, string pushToken)
    {
    }

    public static void FTUE(string step)
    {
    }

    public static void TutorialComplete()
    {
    }
}
