/*
 * Declares three enums whose members carry explicit, non-sequential values, so reordering members
 * leaves their numbers unchanged.
 */
namespace DalsaTor.Domain
{
    public enum ClickActionType
    {
        DoNothing = 0,
        Click = 5,
        ShortcutMenu = 4,
        DoubleClick = 9,
        MiddleButtonClick = 14,
        Run = 27,
        StickScroll = 16
    }

    public enum LaunchActionType
    {
        MinimizeAll = 7,
        BlankScreen = 8,
        LockComputer = 9,
        DefaultMail = 10,
        DefaultWeb = 11,
        Cortana = 13,
        ActionCenter = 14,
        /// <summary>
        /// Run is 6 here but 27 in ClickActionType, so casting one enum to the other by number does
        /// not keep Run.
        /// </summary>
        Run = 6
    }

    public enum ScrollZoneSizeType
    {
        Narrow = 50,
        Normal = 75,
        Wide = 100
    }
}
