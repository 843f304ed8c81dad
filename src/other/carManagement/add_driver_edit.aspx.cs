/*
 * Edits one driver's car entry, made of a main car record plus five child records: contact person,
 * costs, dates, pictures and insurance record. On every request Page_Load reads the id and driver
 * query values, trims the status radio list, and loads the existing records into private fields
 * through LoadData. Only on the first load are those records copied into the controls by
 * InitCosntrol, and the car type and brand lists bound. Saving rebuilds all six models from the
 * posted controls, carries over ids from the loaded records, and hands them to
 * CarInfoService.AddCarInfo in a single call. A second button changes only the loaded car record's
 * status and remark, then redirects to one of two lists.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model.Ext.CarManageMent;
using RENVENIX.Content.Service;
using RENVENIX.Content.Service.Base.CarManageMnet;
using RENVENIX.Repository.EntityFramework;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other.carManagement
{
    public partial class add_driver_edit : carMainPage
    {
        /// <summary>
        /// HTML for the two insurance-record pictures, built by GetDriverPictureHtml in
        /// LoadCarInsuranceRecord; each stays empty when the record holds Guid.Empty for that
        /// picture.
        /// </summary>
        public string imgChuXianContentPicture = string.Empty;
        public string imgChuXianContentPicture1 = string.Empty;
        /// <summary>
        /// HTML for the document pictures, set only by LoadCarImageDetail and only for picture
        /// fields that hold a value; the rest keep the empty string.
        /// </summary>
        public string imgShangXianBaoDan = string.Empty;
        public string imgQingZhiBaoDan = string.Empty;
        public string imgDengJiZheng = string.Empty;
        public string imgJiashi = string.Empty;
        public string imgXingshi = string.Empty;
        public string imgcarNo = string.Empty;
        /// <summary>
        /// Set from the PhotoName cookie while AddCarImageDetail runs, when that cookie is present.
        /// </summary>
        public string PhotoName = string.Empty;
        public string imgCertificate = string.Empty;
        public string imgIdCard = string.Empty;
        /// <summary>
        /// LoadData replaces this with the service result, which may be null; AddCarImageDetail
        /// checks for null before reading its id.
        /// </summary>
        public C_CarImageDetail carImage = new C_CarImageDetail();
        /// <summary>
        /// LoadData and LoadCarInsuranceRecord both swap a null lookup for a new empty record, so
        /// this field is not null after loading.
        /// </summary>
        public C_CarInsuranceRecord carInsuranceRecord = new C_CarInsuranceRecord();
        /// <summary>
        /// The records loaded for the query id; these stay null when the query has no id. The Add*
        /// builders copy their ids into the new models, so the saved models carry the same ids.
        /// </summary>
        private C_CarInfo carInfo;
        private C_CarConnUser carConnUser;
        private C_CarCostsDetails carCostsDetails;
        private C_CarDateDetail carDateDetails;

        /// <summary>
        /// Runs on every request, postbacks included, so LoadData fills the record fields before
        /// the button click handlers read them, because those handlers fire after Page_Load.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            var id = DTRequest.GetString("id").ToString();

            var driver = DTRequest.GetString("driver").ToString();
            // With driver=true the option with value 0 is removed; otherwise options 1 and 2 are
            // removed. This trimming repeats on each request.
            if (driver == "true")
            {
                rblStatus.Items.Remove(rblStatus.Items.FindByValue("0"));
            }
            else
            {
                rblStatus.Items.Remove(rblStatus.Items.FindByValue("1"));
                rblStatus.Items.Remove(rblStatus.Items.FindByValue("2"));
            }
            // With no id nothing is loaded, so the status-change section is hidden.
            if(id == "")
            {
                divStatus.Visible = false;
            }

            this.LoadData(id);

            // Controls are filled only on the first request. On postback the posted values stay in
            // the controls and feed the Add* builders.
            if (!IsPostBack)
            {
                if (carInfo != null)
                {
                    InitCosntrol();
                }
                // These binds run after InitCosntrol. A SelectedValue set on the still-empty list
                // is held by the list and applied when it binds, so the stored type and brand end
                // up selected.
                BindCarTypeList();
                BindCarBrand();
            }
        }

        protected void btnSubmit_Click1(object sender, EventArgs e)
        {
            todo();
            JscriptMsg("保存成功！", "driver_list.aspx");
        }

        #region 构建模型---
        /// <summary>
        /// Builds a fresh car record from the controls. An empty box leaves its property at the
        /// default rather than clearing it.
        /// </summary>
        private C_CarInfo AddCarInfo()
        {
            C_CarInfo carInfo = new C_CarInfo();

            if (!string.IsNullOrEmpty(txtDriverName.Text))
            {
                carInfo.driverName = txtDriverName.Text.Trim();
            }
            // carCode and remorks are set to null on every build, including for a loaded record.
            carInfo.carCode = null;
            if (!string.IsNullOrEmpty(txtPhoneNumber.Text))
            {
                carInfo.tel = txtPhoneNumber.Text.Trim();
            }
            if (!string.IsNullOrEmpty(txtIdNumber.Text))
            {
                carInfo.idCardNum = txtIdNumber.Text.Trim();
            }
            if (!string.IsNullOrEmpty(hfCity.Value))
            {
                // A city value of "0" is replaced by the fixed code 101001; any other non-empty
                // value is used as it is.
                carInfo.originCity = hfCity.Value == "0" ? "101001" : hfCity.Value;
            }
            if (!string.IsNullOrEmpty(hfCity_2.Value))
            {
                carInfo.city = hfCity_2.Value == "0" ? "101001" : hfCity_2.Value;
            }
            // The dropdown values are the Guid ids bound by BindCarTypeList and BindCarBrand.
            // Guid.Parse throws FormatException on any other text.
            if (!string.IsNullOrEmpty(txtCarType.SelectedValue))
            {
                carInfo.carType = Guid.Parse(txtCarType.SelectedValue.Trim());
            }
            if (!string.IsNullOrEmpty(txtCarBrand.SelectedValue))
            {
                carInfo.carBrand = Guid.Parse(txtCarBrand.SelectedValue.Trim());
            }
            if (!string.IsNullOrEmpty(txtEngineNo.Text))
            {
                carInfo.carEngineNo = txtEngineNo.Text.Trim();
            }
            if (!string.IsNullOrEmpty(txtUnioCode.Text))
            {
                carInfo.carUniqCode = txtUnioCode.Text.Trim();
            }
            if (!string.IsNullOrEmpty(txtPlateNo.Text))
                carInfo.plateNo = txtPlateNo.Text.Trim();

            carInfo.remorks = null;
            carInfo.status = 0;
            // A loaded record counts only if its id is not Guid.Empty. In that case its id, status
            // and createTime are kept and updateTime is set; otherwise createTime is now and
            // status stays 0.
            if (this.carInfo != null && !Guid.Empty.Equals(this.carInfo?.id))
            {
                carInfo.id = this.carInfo.id;
                carInfo.status = this.carInfo.status;
                carInfo.createTime = this.carInfo.createTime;
                carInfo.updateTime = DateTime.Now;
            }
            else
            {
                carInfo.createTime = System.DateTime.Now;
            }
            return carInfo;
        }

        /// <summary>
        /// Builds the contact-person record. The id is carried from the loaded record when it is
        /// non-empty, and empty boxes leave their fields unset.
        /// </summary>
        private C_CarConnUser AddCarConnUser()
        {
            C_CarConnUser carConnUser = new C_CarConnUser();
            if (this.carConnUser != null && !Guid.Empty.Equals(this.carConnUser?.id))
            {
                carConnUser.id = this.carConnUser.id;
            }
            if (!string.IsNullOrEmpty(txtConnUserName.Text))
            {
                carConnUser.userName = txtConnUserName.Text.Trim();
            }
            if (!string.IsNullOrEmpty(txtConnUserTel.Text))
            {
                carConnUser.userTel = txtConnUserTel.Text.Trim();
            }
            if (!string.IsNullOrEmpty(txtRelationShip.SelectedValue))
            {
                carConnUser.relationship = txtRelationShip.SelectedValue.Trim();
            }
            carConnUser.remorks = null;
            return carConnUser;
        }

        private C_CarCostsDetails AddCarCostsDetails()
        {
            C_CarCostsDetails carCostsDetails = new C_CarCostsDetails();
            if (this.carCostsDetails != null && !Guid.Empty.Equals(this.carCostsDetails?.id))
            {
                carCostsDetails.id = this.carCostsDetails.id;
            }
            if (!string.IsNullOrEmpty(txtServiceAmount.Text))
            {
                carCostsDetails.servicesAmount = decimal.Parse(txtServiceAmount.Text);
            }
            if (!string.IsNullOrEmpty(txtBusinessAmount.Text))
            {
                carCostsDetails.businessInsuranceAmount = decimal.Parse(txtBusinessAmount.Text);
            }
            if (!string.IsNullOrEmpty(txtCompulsoryAmount.Text))
            {
                carCostsDetails.compulsoryInsuranceAmount = decimal.Parse(txtCompulsoryAmount.Text);
            }
            if (!string.IsNullOrEmpty(txtTrafficeOneAmount.Text))
            {
                carCostsDetails.trafficOneSeasonAmount = decimal.Parse(txtTrafficeOneAmount.Text);
            }
            if (!string.IsNullOrEmpty(txtTrafficeTwoAmount.Text))
            {
                carCostsDetails.trafficTwoSeasonAmount = decimal.Parse(txtTrafficeTwoAmount.Text);
            }
            if (!string.IsNullOrEmpty(txtTrafficeThreeAmount.Text))
            {
                carCostsDetails.trafficThreeSeasonAmount = decimal.Parse(txtTrafficeThreeAmount.Text);
            }
            if (!string.IsNullOrEmpty(txtTrafficeFourAmount.Text))
            {
                carCostsDetails.trafficFourSeasonAmount = decimal.Parse(txtTrafficeFourAmount.Text);
            }
            if (!string.IsNullOrEmpty(txtDiscountAmunt.Text))
            {
                carCostsDetails.discountAmunt = decimal.Parse(txtDiscountAmunt.Text.Trim());
            }
            if (!string.IsNullOrEmpty(txtArrearageAmount.Text))
            {
                carCostsDetails.arrearageAmount = decimal.Parse(txtArrearageAmount.Text);
            }
            if (!string.IsNullOrEmpty(txtAllAmount.Text))
            {
                carCostsDetails.totalAmount = decimal.Parse(txtAllAmount.Text);
            }
            return carCostsDetails;
        }

        /// <summary>
        /// Dates go through DateTime.Parse under the current culture, so unparseable text throws
        /// and stops the save. Empty boxes leave their dates at the default.
        /// </summary>
        private C_CarDateDetail AddCarDateDetail()
        {
            C_CarDateDetail carDateDetails = new C_CarDateDetail();
            if (this.carDateDetails != null && !Guid.Empty.Equals(this.carDateDetails?.id))
            {
                carDateDetails.id = this.carDateDetails.id;
            }
            if (!string.IsNullOrEmpty(txtCarNoCreateTime.Text))
            {
                carDateDetails.carPlateRegisterDate = DateTime.Parse(txtCarNoCreateTime.Text);
            }
            if (!string.IsNullOrEmpty(txtAssessTime.Text))
            {
                carDateDetails.carDengPingDate = DateTime.Parse(txtAssessTime.Text);
            }
            if (!string.IsNullOrEmpty(txtCommericalTime.Text))
            {
                carDateDetails.carShangYeXianDate = DateTime.Parse(txtCommericalTime.Text);
            }
            if (!string.IsNullOrEmpty(txtCompulsoryTime.Text))
            {
                carDateDetails.carQiangZhiXianDate = DateTime.Parse(txtCompulsoryTime.Text);
            }
            return carDateDetails;
        }

        /// <summary>
        /// Picture values are read from the text boxes that LoadCarImageDetail filled on first
        /// load, so unchanged pictures are posted back and kept. imgIdCard2 is always null.
        /// </summary>
        private C_CarImageDetail AddCarImageDetail()
        {
            C_CarImageDetail carImageDetail = new C_CarImageDetail();
            if (carImage != null && !Guid.Empty.Equals(carImage?.id))
            {
                carImageDetail.id = carImage.id;
            }
            if (!string.IsNullOrEmpty(txtImgIDNumFirst.Text))
            {
                carImageDetail.imgIdCard = txtImgIDNumFirst.Text.Trim();
            }
            carImageDetail.imgIdCard2 = null;
            if (!string.IsNullOrEmpty(txtImgDriverCard.Text))
            {
                carImageDetail.imgJiaShiZheng = txtImgDriverCard.Text.Trim();
            }
            if (!string.IsNullOrEmpty(txtImgWorkCard.Text))
            {
                carImageDetail.imgCertificate = txtImgWorkCard.Text.Trim();
            }
            if (!string.IsNullOrEmpty(txtImgXingShiZheng.Text))
            {
                carImageDetail.imgXinShiZheng = txtImgXingShiZheng.Text.Trim();
            }
            if (!string.IsNullOrEmpty(txtImgDengji.Text))
            {
                carImageDetail.imgDengJiZheng = txtImgDengji.Text.Trim();
            }
            if (!string.IsNullOrEmpty(txtImgQiangZhiXian.Text))
            {
                carImageDetail.imgQingZhiBaoDan = txtImgQiangZhiXian.Text.Trim();
            }
            if (!string.IsNullOrEmpty(txtImgShangXian.Text))
            {
                carImageDetail.imgShangXianBaoDan = txtImgShangXian.Text.Trim();
            }

            // The cookie value goes only into the page field; the returned model does not use it.
            if (HttpContext.Current.Request.Cookies["PhotoName"] != null)
            {
                PhotoName = HttpContext.Current.Request.Cookies["PhotoName"].Value.ToString();
            }
            return carImageDetail;
        }

        /// <summary>
        /// Keeps the loaded id and both picture ids only when a car record was loaded as well.
        /// Picture ids are not written back into txtImgChuXian_1/2 on load, so this copy is what
        /// keeps them when those boxes post empty.
        /// </summary>
        private C_CarInsuranceRecord AddCarInsuranceRecord()
        {
            C_CarInsuranceRecord carInsuranceRecord = new C_CarInsuranceRecord();
            if (carInfo != null && this.carInsuranceRecord != null && !Guid.Empty.Equals(this.carInsuranceRecord?.id))
            {
                carInsuranceRecord.id = this.carInsuranceRecord.id;
                carInsuranceRecord.contentPicture = this.carInsuranceRecord.contentPicture;
                carInsuranceRecord.contentPicture1 = this.carInsuranceRecord.contentPicture1;
            }
            if (!string.IsNullOrEmpty(txtChuxianContent.Text))
            {
                carInsuranceRecord.content = txtChuxianContent.Text.Trim();
            }
            // A non-empty picture box replaces the kept id. Guid.Parse throws on text that is not
            // a GUID.
            if (!string.IsNullOrEmpty(txtImgChuXian_1.Text))
            {
                carInsuranceRecord.contentPicture = Guid.Parse(txtImgChuXian_1.Text.Trim());
            }
            if (!string.IsNullOrEmpty(txtImgChuXian_2.Text))
            {
                carInsuranceRecord.contentPicture1 = Guid.Parse(txtImgChuXian_2.Text.Trim());
            }
            // Left empty, createTime keeps the DateTime default.
            if (!string.IsNullOrEmpty(txtChuxianDate.Text))
            {
                carInsuranceRecord.createTime = DateTime.Parse(txtChuxianDate.Text);
            }
            // remorks is an empty string here, not null as in AddCarInfo and AddCarConnUser.
            carInsuranceRecord.remorks = "";
            return carInsuranceRecord;
        }
        #endregion

        #region 初始化绑定数据
        /// <summary>
        /// Finds the car record for the query id, then each child record by that car's id. If no
        /// car matches, carModel?.id gives null and every child lookup receives null.
        /// </summary>
        private void LoadData(string userid)
        {
            if (!string.IsNullOrWhiteSpace(userid))
            {
                var carModel = new CarInfoService().GetUserByUserId(userid);
                carInfo = carModel;
                var carConnUserModel = new CarConnUserService().GetModelByCarId(carModel?.id.ToString());
                carConnUser = carConnUserModel;
                var costsDetailModel = new CarCostsDetailsService().GetModelByCarId(carModel?.id.ToString());
                carCostsDetails = costsDetailModel;
                var carDateDetailModel = new CarDateDetailService().GetModelByCarId(carModel?.id.ToString());
                carDateDetails = carDateDetailModel;
                var carImageDetail = new CarImageDetailService().GetModelByCarId(carModel?.id.ToString());
                carImage = carImageDetail;
                var carInsuranceRecord = new CarInsuranceRecordService().GetModelByCarId(carModel?.id.ToString());
                // A missing insurance record becomes a new empty one, so the later loader and
                // builder always get an instance.
                this.carInsuranceRecord = carInsuranceRecord != null ? carInsuranceRecord : new C_CarInsuranceRecord();
            }

        }

        /// <summary>
        /// The child loaders below skip a missing child record.
        /// </summary>
        private void InitCosntrol()
        {
            // Hands each loaded record to its loader in turn. Page_Load calls this only when
            // carInfo is set.
            C_CarInfo _carInfo = null;
            _carInfo = carInfo;
            LoadCarInfo(_carInfo);

            C_CarConnUser carConnUserModel = null;
            carConnUserModel = carConnUser;
            LoadCarConnUser(carConnUserModel);

            C_CarCostsDetails costsDetailModel = null;
            costsDetailModel = carCostsDetails;
            LoadCarCostsDetails(costsDetailModel);

            C_CarDateDetail carDateDetailModel = null;
            carDateDetailModel = carDateDetails;
            LoadCarDateDetail(carDateDetailModel);

            C_CarImageDetail carImageDetail = null;
            carImageDetail = carImage;
            LoadCarImageDetail(carImageDetail);

            C_CarInsuranceRecord carInsuranceRecord = null;
            carInsuranceRecord = this.carInsuranceRecord;
            LoadCarInsuranceRecord(carInsuranceRecord);

        }

        /// <summary>
        /// Copies the non-empty fields into the controls; empty or null values leave the control as
        /// rendered.
        /// </summary>
        private void LoadCarInfo(C_CarInfo carModel)
        {
            if (carModel != null)
            {
                if (!string.IsNullOrEmpty(carModel.driverName))
                {
                    txtDriverName.Text = carModel.driverName;
                }
                if (!string.IsNullOrEmpty(carModel.tel))
                {
                    txtPhoneNumber.Text = carModel.tel;
                }
                if (!string.IsNullOrEmpty(carModel.idCardNum))
                {
                    txtIdNumber.Text = carModel.idCardNum;
                }
                if (!string.IsNullOrEmpty(carModel.originCity))
                {
                    this.hfCity.Value = carModel.originCity;
                }
                if (!string.IsNullOrEmpty(carModel.city))
                {
                    this.hfCity_2.Value = carModel.city;
                }
                // This check skips only empty text; a Guid prints as its string form, which must
                // match an id in the list bound afterwards to be selected.
                if (!string.IsNullOrEmpty(carModel.carType.ToString()))
                {
                    txtCarType.SelectedValue = carModel.carType.ToString();
                }
                if (!string.IsNullOrEmpty(carModel.carBrand.ToString()))
                {
                    txtCarBrand.SelectedValue = carModel.carBrand.ToString();
                }
                if (!string.IsNullOrEmpty(carModel.carEngineNo))
                {
                    txtEngineNo.Text = carModel.carEngineNo;
                }
                if (!string.IsNullOrEmpty(carModel.carUniqCode))
                {
                    txtUnioCode.Text = carModel.carUniqCode;
                }
                if (!string.IsNullOrEmpty(carModel.plateNo))
                {
                    txtPlateNo.Text = carModel.plateNo;
                }
                // Status 0 shows the normal label and any other value the invalid one. createTime
                // is shown in the server culture's default ToString format.
                lblDriverStatus.Text = carModel.status == 0 ? "正常" : "无效";
                txtCreateTime.Text = carModel.createTime.ToString();
            }
        }

        /// <summary>
        /// Fills the contact controls; a null record leaves them untouched.
        /// </summary>
        private void LoadCarConnUser(C_CarConnUser carConnUserModel)
        {
            if (carConnUserModel == null)
            {
                return;
            }
            if (!string.IsNullOrEmpty(carConnUserModel.userName))
            {
                txtConnUserName.Text = carConnUserModel.userName;
            }
            if (!string.IsNullOrEmpty(carConnUserModel.userTel))
            {
                txtConnUserTel.Text = carConnUserModel.userTel;
            }
            if (!string.IsNullOrEmpty(carConnUserModel.relationship))
            {
                txtRelationShip.SelectedValue = carConnUserModel.relationship;
            }
        }
        private void LoadCarCostsDetails(C_CarCostsDetails carCostsDetailsModel)
        {
            if (carCostsDetailsModel == null)
            {
                return;
            }
            // If an amount is a nullable without a value, its ToString is empty and it is skipped.
            // Any other amount, zero included, is written.
            if(!string.IsNullOrEmpty(carCostsDetailsModel.servicesAmount.ToString()))
            {
                txtServiceAmount.Text = carCostsDetailsModel.servicesAmount.ToString();
            }
            if (!string.IsNullOrEmpty(carCostsDetailsModel.businessInsuranceAmount.ToString()))
            {
                txtBusinessAmount.Text = carCostsDetailsModel.businessInsuranceAmount.ToString();
            }
            if (!string.IsNullOrEmpty(carCostsDetailsModel.compulsoryInsuranceAmount.ToString()))
            {
                txtCompulsoryAmount.Text = carCostsDetailsModel.compulsoryInsuranceAmount.ToString();
            }
            if (!string.IsNullOrEmpty(carCostsDetailsModel.trafficOneSeasonAmount.ToString()))
            {
                txtTrafficeOneAmount.Text = carCostsDetailsModel.trafficOneSeasonAmount.ToString();
            }
            if (!string.IsNullOrEmpty(carCostsDetailsModel.trafficTwoSeasonAmount.ToString()))
            {
                txtTrafficeTwoAmount.Text = carCostsDetailsModel.trafficTwoSeasonAmount.ToString();
            }
            if (!string.IsNullOrEmpty(carCostsDetailsModel.trafficThreeSeasonAmount.ToString()))
            {
                txtTrafficeThreeAmount.Text = carCostsDetailsModel.trafficThreeSeasonAmount.ToString();
            }
            if (!string.IsNullOrEmpty(carCostsDetailsModel.trafficFourSeasonAmount.ToString()))
            {
                txtTrafficeFourAmount.Text = carCostsDetailsModel.trafficFourSeasonAmount.ToString();
            }
            if (!string.IsNullOrEmpty(carCostsDetailsModel.discountAmunt.ToString()))
            {
                txtDiscountAmunt.Text = carCostsDetailsModel.discountAmunt.ToString();
            }
            if (!string.IsNullOrEmpty(carCostsDetailsModel.arrearageAmount.ToString()))
            {
                txtArrearageAmount.Text = carCostsDetailsModel.arrearageAmount.ToString();
            }
            if (!string.IsNullOrEmpty(carCostsDetailsModel.totalAmount.ToString()))
            {
                txtAllAmount.Text = carCostsDetailsModel.totalAmount.ToString();
            }
        }

        private void LoadCarDateDetail(C_CarDateDetail carDateDetailModel)
        {
            if (carDateDetailModel == null)
            {
                return;
            }
            // Uses the same empty-text check as the amounts. A date is shown in the server
            // culture's default format, which AddCarDateDetail parses back with DateTime.Parse on
            // save.
            if (!string.IsNullOrEmpty(carDateDetailModel.carPlateRegisterDate.ToString()))
            {
                txtCarNoCreateTime.Text = carDateDetailModel.carPlateRegisterDate.ToString();
            }
            if (!string.IsNullOrEmpty(carDateDetailModel.carDengPingDate.ToString()))
            {
                txtAssessTime.Text = carDateDetailModel.carDengPingDate.ToString();
            }
            if (!string.IsNullOrEmpty(carDateDetailModel.carShangYeXianDate.ToString()))
            {
                txtCommericalTime.Text = carDateDetailModel.carShangYeXianDate.ToString();
            }
            if (!string.IsNullOrEmpty(carDateDetailModel.carQiangZhiXianDate.ToString()))
            {
                txtCompulsoryTime.Text = carDateDetailModel.carQiangZhiXianDate.ToString();
            }
        }
        /// <summary>
        /// For each stored picture value, builds its preview HTML and also writes the raw value
        /// into the matching text box, which AddCarImageDetail reads back on save.
        /// </summary>
        private void LoadCarImageDetail(C_CarImageDetail carImageDetail)
        {
            if (carImageDetail == null)
            {
                return;
            }
            //初始化图片数据 
            if (!string.IsNullOrEmpty(carImageDetail.imgIdCard))
            {
                imgIdCard = GetDriverPictureHtml(carImageDetail.imgIdCard);
                txtImgIDNumFirst.Text = carImageDetail.imgIdCard;
            }
            if (!string.IsNullOrEmpty(carImageDetail.imgJiaShiZheng))
            {
                imgJiashi = GetDriverPictureHtml(carImageDetail.imgJiaShiZheng);
                txtImgDriverCard.Text = carImageDetail.imgJiaShiZheng;
            }
            if (!string.IsNullOrEmpty(carImageDetail.imgCertificate))
            {
                imgCertificate = GetDriverPictureHtml(carImageDetail.imgCertificate);
                txtImgWorkCard.Text = carImageDetail.imgCertificate;
            }
            if (!string.IsNullOrEmpty(carImageDetail.imgXinShiZheng))
            {
                imgXingshi = GetDriverPictureHtml(carImageDetail.imgXinShiZheng);
                txtImgXingShiZheng.Text = carImageDetail.imgXinShiZheng;
            }
            if (!string.IsNullOrEmpty(carImageDetail.imgDengJiZheng))
            {
                imgDengJiZheng = GetDriverPictureHtml(carImageDetail.imgDengJiZheng);
                txtImgDengji.Text = carImageDetail.imgDengJiZheng;
            }
            if (!string.IsNullOrEmpty(carImageDetail.imgQingZhiBaoDan))
            {
                imgQingZhiBaoDan = GetDriverPictureHtml(carImageDetail.imgQingZhiBaoDan);
                txtImgQiangZhiXian.Text = carImageDetail.imgQingZhiBaoDan;
            }
            if (!string.IsNullOrEmpty(carImageDetail.imgShangXianBaoDan))
            {
                imgShangXianBaoDan = GetDriverPictureHtml(carImageDetail.imgShangXianBaoDan);
                txtImgShangXian.Text = carImageDetail.imgShangXianBaoDan;
            }
        }
        /// <summary>
        /// A null record is replaced by a new one stored in the field. Otherwise content, picture
        /// previews and date are filled, but picture ids are not put into txtImgChuXian_1/2.
        /// </summary>
        private void LoadCarInsuranceRecord(C_CarInsuranceRecord carInsuranceRecord)
        {
            if (carInsuranceRecord == null)
            {
                carInsuranceRecord = new C_CarInsuranceRecord();
                this.carInsuranceRecord = carInsuranceRecord;
            }
            else
            {
                if (!string.IsNullOrEmpty(carInsuranceRecord.content))
                {
                    txtChuxianContent.Text = carInsuranceRecord.content;
                }
                // Guid.Empty means no picture; only other ids get a preview.
                if (!Guid.Empty.Equals(carInsuranceRecord.contentPicture))
                {
                    imgChuXianContentPicture = GetDriverPictureHtml(carInsuranceRecord.contentPicture);
                }
                if (!Guid.Empty.Equals(carInsuranceRecord.contentPicture1))
                {
                    imgChuXianContentPicture1 = GetDriverPictureHtml(carInsuranceRecord.contentPicture1);
                }
                // The date box stays empty when the text equals "0001/1/1 0:00:00", which is how
                // the default DateTime prints in that year/month/day format.
                if (!string.IsNullOrEmpty(carInsuranceRecord.createTime.ToString()) && !carInsuranceRecord.createTime.ToString().Equals("0001/1/1 0:00:00"))
                {
                    txtChuxianDate.Text = carInsuranceRecord.createTime.ToString();
                }
            }

        }
        #endregion
        /// <summary>
        /// 完成所有action 保存
        /// </summary>
        private void todo()
        {
            // C# evaluates the arguments left to right, so the builders run in this order. A parse
            // exception in any of them stops everything before AddCarInfo is called.
            new CarInfoService().AddCarInfo(AddCarInfo(), AddCarConnUser(), AddCarCostsDetails(), AddCarInsuranceRecord(), AddCarImageDetail(), AddCarDateDetail());
        }


        /// <summary>
        /// Changes only the status and remark on the loaded car record and saves it with updateTime
        /// set to now; every other field keeps its loaded value, not the form's. Status 0 sends the
        /// user to driver_list.aspx and any other value to invalidcar_list.aspx. Without a loaded
        /// record, only a prompt is shown and nothing is saved.
        /// </summary>
        private void todoCarStatus()
        {
            if (carInfo != null)
            {
                carInfo.status = rblStatus.SelectedValue.ToInt();
                carInfo.remorks = txtChangeStatusNote.Text.Trim();
                carInfo.updateTime = DateTime.Now;
                new CarInfoService().Save(carInfo);
                if (rblStatus.SelectedValue.ToInt() == 0)
                {
                    JscriptMsg("正常转出成功！", "driver_list.aspx");
                }
                else
                {
                    JscriptMsg("无效转出成功！", "invalidcar_list.aspx");
                }
            }
            else
            {
                JscriptMsg("请先选择司机信息！");
            }
        }

        protected void btnUpdatDriverStatus_Click(object sender, EventArgs e)
        {
            todoCarStatus();
        }

        /// <summary>
        /// Item values are the car type ids as strings, which AddCarInfo parses back with
        /// Guid.Parse. The list is bound only on the first load.
        /// </summary>
        private void BindCarTypeList()
        {
            var carType = new CarTypeService().GetList();
            txtCarType.DataSource = carType;
            txtCarType.DataTextField = "typeName";
            txtCarType.DataValueField = "id";
            txtCarType.DataBind();
        }

        /// <summary>
        /// Follows the same pattern as BindCarTypeList, with chineseName as the displayed text.
        /// </summary>
        private void BindCarBrand()
        {
            var carBrand = new CarBrandService().GetList();
            txtCarBrand.DataSource = carBrand;
            txtCarBrand.DataTextField = "chineseName";
            txtCarBrand.DataValueField = "id";
            txtCarBrand.DataBind();
        }
    }
}
