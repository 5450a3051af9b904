namespace DalsaTor.Domain
{
    /// <summary>
    /// An entry of a button's action list. Value 1 marks an appended entry that names a chosen
    /// program; the fixed entries have Value 0.
    /// </summary>
    public class ClickActionItem
    {
        public string Text { get; set; }
        public ClickActionType ActionType { get; set; }
        public int Value { get; set; }
    }

    /// <summary>
    /// An entry of a gesture's launch list, with Value as in ClickActionItem.
    /// </summary>
    public class LaunchActionItem
    {
        public string Text { get; set; }
        public LaunchActionType ActionType { get; set; }
        public int Value { get; set; }
    }

    public class ScrollZoneSizeItem
    {
        public string Text { get; set; }
        public ScrollZoneSizeType Type { get; set; }
    }
}
