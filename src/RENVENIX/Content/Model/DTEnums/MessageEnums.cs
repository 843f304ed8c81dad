// message_edit names these as Content.Model.DTEnums.X: the same numbers as the enums nested in RENVENIX.Common.DTEnums.
namespace RENVENIX.Content.Model.DTEnums
{
    public enum MessageTypeEnum
    {
        Public = 1
    }

    public enum MessageGetTypeEnum
    {
        C = 1, B = 2, ALLClient = 3, W = 4
    }

    public enum MessageSendTypeEnum
    {
        APP = 1, Sms = 2, APPandSMS = 3
    }
}
