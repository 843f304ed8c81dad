/*
 * Upload and check states of a car sticker, stored as the integers 0 to 3.
 */
namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 车贴验证状态
    /// </summary>
    public enum ValidateType
    {
        未上传 = 0,
        上传待验证 = 1,
        上传验证通过 = 2,
        上传验证不通过 = 3
    }
}
