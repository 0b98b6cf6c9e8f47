/// <summary>Messenger event names of the SDK login.</summary>
public static class MessageId
{
    public const string SDK_LOGIN_RESULT = "SDK_LOGIN_RESULT";
}
