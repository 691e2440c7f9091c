namespace TorvaDor.Controls
{
    /// <summary>
    /// Explicit values keep each member's number fixed if members are reordered.
    /// </summary>
    public enum EntryKeyboardButtonType
    {
        Search=0,Save=1, Done=2, Next=3
    }

    public enum EntrySubmitActionType
    {
        OnlyButtonTap=0, OnComplete=1, None=2
    }

    /// <summary>
    /// Unlike the Entry and Autocomplete enums, these have no explicit values.
    /// </summary>
    public enum KeyboardButtonType
    {
        Search,Save,Done
    }
    public enum SubmitActionType
    {
        OnlyButtonTap, OnComplete, None
    }

    public enum AutocompleteKeyboardButtonType
    {
        Search = 0, Save = 1, Done = 2, Next = 3
    }

    public enum AutocompleteSubmitActionType
    {
        OnlyButtonTap = 0, OnComplete = 1, None = 2
    }
}
