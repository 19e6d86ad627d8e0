/*
 * Kinds of message that App.ShowMessageAsync shows: a question to confirm or a warning.
 */
namespace VELRINIX.PEIS.PEClient.Core.Enums
{
    public enum GrowlType
    {
        Confirm,
        Warning
    }
}
