/*
 * Tokens of the Messenger messages that the view models send to one another.
 */
namespace VELRINIX.PEIS.ClientInfrastructure.Event.Messager
{
    /// <summary>消息令牌</summary>
    public static class MessageTokens
    {
        /// <summary>
        /// Each token's text is the same as its constant's name; a token matches only the identical
        /// string, so sender and receiver should both use these constants rather than typed
        /// literals.
        /// </summary>
        public const string AfterSaveSignatureMedicalArchiveToken = "AfterSaveSignatureMedicalArchiveToken";
        /// <summary>
        /// Despite the DTO ending, this and PastHistoryDTO are token strings, not types.
        /// </summary>
        public const string OccupationHistoryDTO = "OccupationHistoryDTO";
        public const string PastHistoryDTO = "PastHistoryDTO";
        public const string OpenOccupationHistoryToken = "OpenOccupationHistoryToken";
        public const string OpenPastHistoryToken = "OpenPastHistoryToken";
        public const string ReadCardInformationToken = "ReadCardInformationToken";
        public const string DarkMessageToken = "DarkMessageToken";
        public const string SendMVVMValueTypeToken = "SendMVVMValueTypeToken";
    }
}
