/*
 * Event argument carrying a NetPackage and a copy of its Id, taken at construction.
 */
using System;

#pragma warning disable 618
public class EventArgsNetPackage : EventArgs
{
    public NetPackage package;
    public int ID;

    public EventArgsNetPackage(NetPackage pg)
    {
        package = pg;
        ID = pg.Id;
    }
}
#pragma warning restore 618
