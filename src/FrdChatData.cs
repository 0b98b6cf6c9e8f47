/*
 * One friend chat message; SpeekTime multiplies the stored speekTime by 1000 and converts it to a
 * DateTime through Util.
 */
using System;

public class FrdChatData
{
    public ulong ID;
    public FrdChatFrom speekFrom;//0 me, 1 frd
    public ulong speekTime;
    public string sentence;

    public FrdChatState ChatState = FrdChatState.Success;

    public DateTime SpeekTime
    {
        get
        {
            return Util.GetDateTimeFromServerTimeStamps((long)speekTime * 1000);
        }
    }
}
