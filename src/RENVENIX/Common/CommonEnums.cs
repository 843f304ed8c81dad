/*
 * Holds the on and off status values stored for area vehicle and trade settings.
 */
namespace RENVENIX.Common
{
    public class CommonEnums
    {
        /// <summary>
        /// 区域车型/工种设置状态（AreaSettings.status）
        /// </summary>
        public enum AreaSettingsStatus
        {
            Disable = 0, Enable = 1
        }
    }
}
