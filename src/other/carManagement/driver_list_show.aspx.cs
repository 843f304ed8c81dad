/*
 * Shows one car and driver record read-only, chosen by the id in the query string. On the first
 * load it locks the form's inputs, loads the car by that id, and then loads the contact, cost,
 * date, image and insurance rows keyed by the car's id. Each non-empty value is copied into its
 * control or into a public string that the markup reads. Pictures become img tags and policy
 * documents bare URLs through the carMainPage helpers, and the type and brand lists are bound
 * last.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using RENVENIX.Content.Service.Base.CarManageMnet;
using RENVENIX.Content.Model.Ext.CarManageMent;

namespace RENVENIX.Web.admin.other.carManagement
{
    public partial class driver_list_show : carMainPage
    {
        #region img路径

        public string imgChuXianContentPicture = string.Empty;
        public string imgChuXianContentPicture1 = string.Empty;

        public string imgShangXianBaoDan = string.Empty;

        public string imgQingZhiBaoDan = string.Empty;

        public string imgDengJiZheng = string.Empty;

        public string imgJiashi = string.Empty;

        public string imgXingshi = string.Empty;

        public string imgcarNo = string.Empty;

        public string driverName = string.Empty;

        public string imgCertificate = string.Empty;

        public string imgIdCard = string.Empty;
        #endregion


        public C_CarImageDetail carImage = new C_CarImageDetail();
        public C_CarInsuranceRecord carInsuranceRecord = new C_CarInsuranceRecord();

        protected void Page_Load(object sender, EventArgs e)
        {
            // The id is read on every request but used only on the first load.
            string userId = DTRequest.GetString("id").ToString();


            // All loading happens on the first GET; a postback leaves the controls to view state.
            if (!IsPostBack)
            {
                // Locking runs before loading, and it changes only TextBox and DropDownList
                // controls that are direct children of form1.
                InitControl();

                LoadData(userId);


                // Binding after LoadData matters: the SelectedValue set in LoadCarInfo is held by
                // each list and applied when it gets its items.
                BindCarTypeList();
                BindCarBrand();
            }


        }

        private void InitControl()
        {
            foreach (Control ctl in form1.Controls)
            {

                // The type is compared by its full name, so subclasses of TextBox or DropDownList
                // are not matched.
                if (ctl.GetType().ToString().Equals("System.Web.UI.WebControls.TextBox"))
                {
                    ((TextBox)ctl).ReadOnly = true;

                }
                else if (ctl.GetType().ToString().Equals("System.Web.UI.WebControls.DropDownList"))
                {
                    (ctl as DropDownList).Enabled = false;
                }
            }
        }


        private void LoadData(string userid)
        {
            // A blank id loads nothing, and every control and public string keeps its empty
            // default.
            if (!string.IsNullOrWhiteSpace(userid))
            {
                C_CarInfo carInfo = new CarInfoService().GetUserByUserId(userid);
                // driverName is kept in a public field for the markup as well as written to
                // txtDriverName.
                driverName = carInfo.driverName;
                LoadCarInfo(carInfo);

                // Each related model is looked up by the car id. The loaders that follow skip a
                // missing contact, cost, date or image row.
                C_CarConnUser carConnUserModel = new CarConnUserService().GetModelByCarId(carInfo?.id.ToString());
                LoadCarConnUser(carConnUserModel);

                C_CarCostsDetails carCostsDetailsModel = new CarCostsDetailsService().GetModelByCarId(carInfo?.id.ToString());
                LoadCarCostsDetails(carCostsDetailsModel);

                C_CarDateDetail carDateDetailModel = new CarDateDetailService().GetModelByCarId(carInfo?.id.ToString());
                LoadCarDateDetail(carDateDetailModel);

                C_CarImageDetail carImageDetailModel = new CarImageDetailService().GetModelByCarId(carInfo?.id.ToString());
                LoadCarImageDetail(carImageDetailModel);
                // carImage takes the lookup result as it is, so it becomes null when the car has
                // no image row.
                carImage = carImageDetailModel;

                C_CarInsuranceRecord carInsuranceRecordModel = new CarInsuranceRecordService().GetModelByCarId(carInfo?.id.ToString());
                if (carInsuranceRecordModel != null)
                {
                    LoadCarInsuranceRecord(carInsuranceRecordModel);
                    carInsuranceRecord = carInsuranceRecordModel;
                }
                else
                {
                    // A missing insurance row still leaves an empty record, so the markup can read
                    // carInsuranceRecord's members.
                    carInsuranceRecord = new C_CarInsuranceRecord();
                }
            }
        }
        /// <summary>
        /// 初始化车辆基本信息
        /// </summary>
        /// <param name="carModel"></param>
        private void LoadCarInfo(C_CarInfo carModel)
        {
            // Only non-empty values are copied, so a blank field keeps its control's default;
            // status 0 shows 正常 and any other value 无效.
            if (carModel == null)
            {
                return;
            }
            //司机姓名
            if (!string.IsNullOrEmpty(carModel.driverName))
            {
                txtDriverName.Text = carModel.driverName;
            }
            //联系方式
            if (!string.IsNullOrEmpty(carModel.tel))
            {
                txtPhoneNumber.Text = carModel.tel;
            }
            //身份证
            if (!string.IsNullOrEmpty(carModel.idCardNum))
            {
                txtIdNumber.Text = carModel.idCardNum;
            }
            //初领城市
            if (!string.IsNullOrEmpty(carModel.originCity))
            {
                hfCity.Value = carModel.originCity;
            }
            //现居城市
            if (!string.IsNullOrEmpty(carModel.city))
            {
                hfCity_2.Value = carModel.city;
            }
            //车型
            if (!string.IsNullOrEmpty(carModel.carType.ToString()))
            {
                // A value whose ToString() is empty, as a null nullable's is, skips the selection;
                // otherwise the text must match an id in the type list bound later.
                txtCarType.SelectedValue = carModel.carType.ToString();
            }
            //品牌
            if (!string.IsNullOrEmpty(carModel.carBrand.ToString()))
            {
                txtCarBrand.SelectedValue = carModel.carBrand.ToString();
            }
            //发动机号
            if (!string.IsNullOrEmpty(carModel.carEngineNo))
            {
                txtEngineNo.Text = carModel.carEngineNo;
            }
            //车架号
            if (!string.IsNullOrEmpty(carModel.carUniqCode))
            {
                txtUnioCode.Text = carModel.carUniqCode;
            }
            //牌照号
            if (!string.IsNullOrEmpty(carModel.plateNo))
            {
                txtPlateNo.Text = carModel.plateNo;
            }
            //状态
            lblDriverStatus.Text = carModel.status == 0 ? "正常" : "无效";
            //创建时间
            txtCreateTime.Text = carModel.createTime.ToString();

        }

        /// <summary>
        /// 初始化车辆联系人信息
        /// </summary>
        /// <param name="carConnUserModel"></param>
        private void LoadCarConnUser(C_CarConnUser carConnUserModel)
        {
            if (carConnUserModel == null)
            {
                return;
            }
            //联系人
            if (!string.IsNullOrEmpty(carConnUserModel.userName))
            {
                txtConnUserName.Text = carConnUserModel.userName;
            }
            //联系方式
            if (!string.IsNullOrEmpty(carConnUserModel.userTel))
            {
                txtConnUserTel.Text = carConnUserModel.userTel;
            }
            //关系
            if (!string.IsNullOrEmpty(carConnUserModel.relationship))
            {
                // The saved relationship is matched against the dropdown's item values.
                txtRelationShip.SelectedValue = carConnUserModel.relationship;
            }

        }
        /// <summary>
        /// 初始化车辆费用信息
        /// </summary>
        /// <param name="carCostsDetailsModel"></param>
        private void LoadCarCostsDetails(C_CarCostsDetails carCostsDetailsModel)
        {
            // A missing cost row leaves every amount box blank, and each amount is tested through
            // its ToString() text, so only a value that prints empty, such as a null nullable, is
            // skipped.
            if (carCostsDetailsModel == null)
            {
                return;
            }
            //代办服务费     
            if (!string.IsNullOrEmpty(carCostsDetailsModel.servicesAmount.ToString()))
            {
                txtServiceAmount.Text = carCostsDetailsModel.servicesAmount.ToString();
            }
            //商业保险费 
            if (!string.IsNullOrEmpty(carCostsDetailsModel.businessInsuranceAmount.ToString()))
            {
                txtBusinessAmount.Text = carCostsDetailsModel.businessInsuranceAmount.ToString();
            }
            //交强险费   
            if (!string.IsNullOrEmpty(carCostsDetailsModel.compulsoryInsuranceAmount.ToString()))
            {
                txtCompulsoryAmount.Text = carCostsDetailsModel.compulsoryInsuranceAmount.ToString();
            }
            //交通费1季  
            if (!string.IsNullOrEmpty(carCostsDetailsModel.trafficOneSeasonAmount.ToString()))
            {
                txtTrafficeOneAmount.Text = carCostsDetailsModel.trafficOneSeasonAmount.ToString();
            }
            //交通费2季  
            if (!string.IsNullOrEmpty(carCostsDetailsModel.trafficTwoSeasonAmount.ToString()))
            {
                txtTrafficeTwoAmount.Text = carCostsDetailsModel.trafficTwoSeasonAmount.ToString();
            }
            //交通费3季  
            if (!string.IsNullOrEmpty(carCostsDetailsModel.trafficThreeSeasonAmount.ToString()))
            {
                txtTrafficeThreeAmount.Text = carCostsDetailsModel.trafficThreeSeasonAmount.ToString();
            }
            //交通费4季  
            if (!string.IsNullOrEmpty(carCostsDetailsModel.trafficFourSeasonAmount.ToString()))
            {
                txtTrafficeFourAmount.Text = carCostsDetailsModel.trafficFourSeasonAmount.ToString();
            }
            //折扣金额     
            if (!string.IsNullOrEmpty(carCostsDetailsModel.discountAmunt.ToString()))
            {
                txtDiscountAmunt.Text = carCostsDetailsModel.discountAmunt.ToString();
            }
            //欠款金额     
            if (!string.IsNullOrEmpty(carCostsDetailsModel.arrearageAmount.ToString()))
            {
                txtArrearageAmount.Text = carCostsDetailsModel.arrearageAmount.ToString();
            }
            //总金额  
            if (!string.IsNullOrEmpty(carCostsDetailsModel.totalAmount.ToString()))
            {
                // The total is shown as stored in totalAmount and is not summed from the amounts
                // above.
                txtAllAmount.Text = carCostsDetailsModel.totalAmount.ToString();
            }

        }

        /// <summary>
        /// 初始化车辆日期相关信息
        /// </summary>
        /// <param name="carDateDetailModel"></param>
        private void LoadCarDateDetail(C_CarDateDetail carDateDetailModel)
        {
            if (carDateDetailModel == null)
            {
                return;
            }
            //车牌注册日期   
            if (!string.IsNullOrEmpty(carDateDetailModel.carPlateRegisterDate.ToString()))
            {
                // These dates are nullable, as .Value shows, and a null one prints as an empty
                // string and is skipped, so .Value is reached only when a date is present;
                // ToShortDateString drops the time and uses the current culture's pattern.
                txtCarNoCreateTime.Text = carDateDetailModel.carPlateRegisterDate.Value.ToShortDateString();
            }
            //车辆等保检    
            if (!string.IsNullOrEmpty(carDateDetailModel.carDengPingDate.ToString()))
            {
                txtAssessTime.Text = carDateDetailModel.carDengPingDate.Value.ToShortDateString();
            }
            //车辆商业险    
            if (!string.IsNullOrEmpty(carDateDetailModel.carShangYeXianDate.ToString()))
            {
                txtCommericalTime.Text = carDateDetailModel.carShangYeXianDate.Value.ToShortDateString();
            }
            //车辆强制险    
            if (!string.IsNullOrEmpty(carDateDetailModel.carQiangZhiXianDate.ToString()))
            {
                txtCompulsoryTime.Text = carDateDetailModel.carQiangZhiXianDate.Value.ToShortDateString();
            }

        }
        /// <summary>
        /// 初始化车辆图片相关信息
        /// </summary>
        /// <param name="carImageDetail"></param>
        private void LoadCarImageDetail(C_CarImageDetail carImageDetail)
        {
            if (carImageDetail == null)
            {
                return;
            }
            //身份证的图片 
            if (!string.IsNullOrEmpty(carImageDetail.imgIdCard))
            {
                // The certificate pictures are stored as img tag markup sized to 99% width by
                // GetDriverPictureHtml.
                imgIdCard = GetDriverPictureHtml(carImageDetail.imgIdCard);
            }


            //驾驶证图片   
            if (!string.IsNullOrEmpty(carImageDetail.imgJiaShiZheng))
            {
                imgJiashi = GetDriverPictureHtml(carImageDetail.imgJiaShiZheng);

            }
            //从业资格证图片
            if (!string.IsNullOrEmpty(carImageDetail.imgCertificate))
            {
                imgCertificate = GetDriverPictureHtml(carImageDetail.imgCertificate);

            }
            //行驶证图片   
            if (!string.IsNullOrEmpty(carImageDetail.imgXinShiZheng))
            {
                imgXingshi = GetDriverPictureHtml(carImageDetail.imgXinShiZheng);

            }
            //车辆登记证PDF 
            if (!string.IsNullOrEmpty(carImageDetail.imgDengJiZheng))
            {
                imgDengJiZheng = GetDriverPictureHtml(carImageDetail.imgDengJiZheng);

            }

            //强制险保单     
            if (!string.IsNullOrEmpty(carImageDetail.imgQingZhiBaoDan))
            {
                // The two policy fields hold bare temporary URLs from GetDriverResourcesPdf rather
                // than img tags.
                imgQingZhiBaoDan = GetDriverResourcesPdf(carImageDetail.imgQingZhiBaoDan);

            }

            //商业险保单     
            if (!string.IsNullOrEmpty(carImageDetail.imgShangXianBaoDan))
            {
                imgShangXianBaoDan = GetDriverResourcesPdf(carImageDetail.imgShangXianBaoDan);
            }

        }

        /// <summary>
        /// 初始化车辆出险信息
        /// </summary>
        /// <param name="carInsuranceRecord"></param>
        private void LoadCarInsuranceRecord(C_CarInsuranceRecord carInsuranceRecord)
        {

            // This loader runs only with a non-null record, because LoadData skips it when no
            // insurance row exists.
            if (!string.IsNullOrEmpty(carInsuranceRecord.content))
            {
                txtChuxianContent.Text = carInsuranceRecord.content;
            }

            if (!string.IsNullOrEmpty(carInsuranceRecord.contentPicture.ToString()))
            {
                // Both accident pictures become img tag markup through the same helper as the
                // certificates.
                imgChuXianContentPicture = GetDriverPictureHtml(carInsuranceRecord.contentPicture);

            }
            if (!string.IsNullOrEmpty(carInsuranceRecord.contentPicture1.ToString()))
            {
                imgChuXianContentPicture1 = GetDriverPictureHtml(carInsuranceRecord.contentPicture1);

            }
            if (!string.IsNullOrEmpty(carInsuranceRecord.createTime.ToString()))
            {
                // createTime is shown with ToString(), so it keeps both date and time.
                txtChuxianDate.Text = carInsuranceRecord.createTime.ToString();
            }
        }




        private void BindCarTypeList()
        {
            CarTypeService carTypeService = new CarTypeService();
            IEnumerable<C_CarType> _carTypeList = carTypeService.GetList();

            // Types show typeName and carry their id as value, which is the value LoadCarInfo
            // selects by.
            txtCarType.DataSource = _carTypeList;
            txtCarType.DataTextField = "typeName";
            txtCarType.DataValueField = "id";
            txtCarType.DataBind();
        }

        private void BindCarBrand()
        {
            CarBrandService carBrandService = new CarBrandService();
            IEnumerable<C_CarBrand> _carBrandList = carBrandService.GetList();

            txtCarBrand.DataSource = _carBrandList;
            // Brands show chineseName here, while the shared GetCarBrand helper returns nickName.
            txtCarBrand.DataTextField = "chineseName";
            txtCarBrand.DataValueField = "id";
            txtCarBrand.DataBind();

        }
    }
}
