/*
 * Message sent on MessageTokens.DarkMessageToken to tell other screens the outcome of an operation.
 */
namespace VELRINIX.PEIS.ClientInfrastructure.Event.Messager
{
    public class DarkMessageModel
    {
        public bool ShowMessage { get; set; }

        /// <summary>Success / Failure</summary>
        public string MsgType { get; set; }

        public string MessageType { get; set; }

        public object MessageContent { get; set; }
    }
}
