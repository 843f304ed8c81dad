/*
 * Holds one emergency contact for a car record, linked by carId, with name, phone, relationship
 * and a note.
 */
using System;

namespace RENVENIX.Content.Model.Ext.CarManageMent
{
    /// <summary>
    /// 车辆档案的紧急联系人
    /// </summary>
    public class C_CarConnUser
    {
        public Guid id { get; set; }
        public Guid carId { get; set; }
        public string userName { get; set; }
        public string userTel { get; set; }
        public string relationship { get; set; }
        public string remorks { get; set; }
    }
}
