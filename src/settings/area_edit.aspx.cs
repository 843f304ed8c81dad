/*
 * Edits one service area: its enable status, the pricing rules for each car type and the pricing
 * article shown to the shipper and driver clients. On the first request Page_Load shows whether
 * the national area is open, loads the area by the id query value, fills the pricing boxes and,
 * for the edit or look actions, the article fields. On submit btnSubmit_Click picks the national,
 * whole-province or single-city path, and every save goes through makeCity. makeCity saves the
 * Area, then the AreaPriceRule list read from the text boxes, then the article through DoEdit.
 */
using RENVENIX.Common;
using static RENVENIX.Common.DTEnum;
using static RENVENIX.Common.DTEnums;
using RENVENIX.Content.Model;
using RENVENIX.Content.Model.Ext;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.settings
{
    public partial class area_edit : ManagePage
    {
        /// <summary>
        /// Area id from the request, set only in Page_Load's first-request branch;
        /// ShowAreaPriceRuleFileResources refuses the edit action when it is empty.
        /// </summary>
        public string id;
        /// <summary>
        /// Area being shown; Page_Load replaces this instance with the one loaded by id, which is
        /// null when no area matches.
        /// </summary>
        public Area model = new Area();
        /// <summary>
        /// Compared with "edit" and "look" by ShowAreaPriceRuleFileResources and with "edit" by
        /// SaveAreaPriceFileResources; a postback runs on a new page instance, so outside
        /// Page_Load's first-request branch it holds this initializer.
        /// </summary>
        public string action = ActionEnum.Add.ToString();
        /// <summary>
        /// Pricing article for the city; ShowInfo fills it for display, and DoEdit loads it by city
        /// or creates it before saving.
        /// </summary>
        public Article models = new Article();
        /// <summary>
        /// 已开放全国显示Label提示文案
        /// </summary>
        private const string Labeltips = "选择开放全国，现有开放的城市计价不变，未开放的城市执行全国标准";
        /// <summary>
        /// 全国城市编码
        /// </summary>
        private const string NationalCityCode = "1";
        /// <summary>
        /// 全国城市名
        /// </summary>
        private const string NationalCityName = "全国";

        protected void Page_Load(object sender, EventArgs e)
        {
            // All loading happens on the first request only, so a postback keeps the values the
            // user typed into the boxes.
            if (!IsPostBack)
            {
                this.ShowNationalCityStatus();
                id = DTRequest.GetString("id");
                action = DTRequest.GetQueryString("action");
                model = new AreaService().GetModel(id.ToGuid());
                // If no area is found, the pricing boxes and article fields stay empty, as for a
                // new area.
                if (model != null)
                {
                    ShowAreaPriceRule();
                    ShowAreaPriceRuleFileResources();
                }
            }
        }


        /// <summary>
        /// 展示城市状态
        /// </summary>
        private void ShowNationalCityStatus()
        {
            //页面顶部标签提示信息
            this.LblOpenFullCityTips.Text = Labeltips;
            //开放全国状态显示
            this.lblOpenNationalCity.Visible = true;
            //获取全国城市对象
            var area = new AreaService().GetAreaByName(NationalCityName);
            //已开放全国
            if (null != area)
            {
                // The national area counts as open only if the area found by the name 全国 also has
                // city id 1, matching NationalCityCode; any other match falls through to the
                // not-open text.
                if (area.name.Equals(NationalCityName) &&
                    area.cityId.Equals(Convert.ToInt64(NationalCityCode)))
                {
                    this.lblOpenNationalCity.Text = "已开放全国";
                    this.IsOpenFullCity.Checked = true;
                    return;
                }
            }
            //未开放
            this.lblOpenNationalCity.Text = "未开放全国";
            this.IsOpenFullCity.Checked = false;
        }

        /// <summary>
        /// 显示车型设置和文件资源
        /// </summary>
        private void ShowAreaPriceRuleFileResources()
        {
            if (this.action == "edit")
            {
                // An edit needs an area id; without one the page reports bad parameters and loads
                // no article.
                if (string.IsNullOrEmpty(this.id))
                {
                    JscriptMsg("传输参数不正确！", "back");
                    return;
                }
                // Loads the article for the area's city and leaves the controls editable.
                ShowInfo(this.model.cityId);
            }
            //查看编辑区域文件资源状态
            if (this.action == "look")
            {
                //只查看，不提交
                ShowInfo(this.model.cityId, true);
            }

        }


        private void ShowAreaPriceRule()
        {
            // Status 1 selects the enabled button and 0 the disabled one; any other value leaves
            // both unchecked.
            rbQiyong.Checked = model.status == 1;
            rbJinyong.Checked = model.status == 0;
            // The hidden fields carry the city id and area id to btnSubmit_Click, which uses them
            // to choose the save path.
            hfCity.Value = model.cityId.ToString();
            hfId.Value = model.id.ToString();
            txtUnifyCity.Text = model.unifyCity; // shown here too: the save writes the box back
            var list = new AreaPriceRuleService().GetListByCity(model.cityId);
            // Each stored rule fills the boxes whose names end in its carTypeId; the designer
            // declares boxes only for suffixes 1 to 3, and a rule with another carTypeId gets null
            // from FindControl, so its Text access throws.
            foreach (var item in list)
            {
                ((TextBox)this.FindControl("txt_startMileagePrice_" + item.carTypeId)).Text = item.startMileagePrice.ToString();
                ((TextBox)this.FindControl("txt_startMileage_" + item.carTypeId)).Text = item.startMileage.ToString();
                ((TextBox)this.FindControl("txt_overStartMileagePrice_" + item.carTypeId)).Text = item.overStartMileagePrice.ToString();
                ((TextBox)this.FindControl("txt_manpowerPrice_" + item.carTypeId)).Text = item.manpowerPrice.ToString();
                ((TextBox)this.FindControl("txt_loadUnloadFreeTime_" + item.carTypeId)).Text = item.loadUnloadFreeTime.ToString();
                ((TextBox)this.FindControl("txt_loadUnloadTimeOutPrice_" + item.carTypeId)).Text = item.loadUnloadTimeOutPrice.ToString();
                ((TextBox)this.FindControl("txt_SysCommissionPrice1_" + item.carTypeId)).Text = item.SysCommissionPrice1.ToString();
                ((TextBox)this.FindControl("txt_SysCommissionPrice2_" + item.carTypeId)).Text = item.SysCommissionPrice2.ToString();
                ((TextBox)this.FindControl("txt_SysCommissionPrice3_" + item.carTypeId)).Text = item.SysCommissionPrice3.ToString();
                ((TextBox)this.FindControl("txt_outWorkStartTime_" + item.carTypeId)).Text = item.outWorkStartTime.ToString();
                ((TextBox)this.FindControl("txt_outWorkEndTime_" + item.carTypeId)).Text = item.outWorkEndTime.ToString();
                ((TextBox)this.FindControl("txt_outWorkPrice_" + item.carTypeId)).Text = item.outWorkPrice.ToString();
                ((TextBox)this.FindControl("txt_outWorkPriceByMin_" + item.carTypeId)).Text = item.outWorkPriceByMin.ToString();
                ((TextBox)this.FindControl("txt_manpowerTimeOutPrice_" + item.carTypeId)).Text = item.manpowerTimeOutPrice.ToString();
            }
        }

        /// <summary>
        /// 创建和编辑地区方法
        /// </summary>
        /// <param name="id">地区ID</param>
        /// <param name="cityID">城市ID</param>
        private void makeCity(Guid id, Int64 cityID)
        {
            //【城市开放授权】的信息实体对象
            var area = new AreaService().GetModel(id);
            // No area with this id yet, so a new one is built and later saved under the given id.
            if (null == area)
            {
                area = new Area();
            }

            // Null when CityService finds no city for cityID; area.name then falls back to 全国
            // below.
            string CityName = new CityService().GetModel(cityID)?.name;
            bool IsRepeatCityName = false; //判断城市名称是否一致
            // The duplicate-name check runs only when the name changes, so re-saving an area under
            // its own name is not rejected as a repeat of itself.
            if (area.name != CityName)
            {
                IsRepeatCityName = new AreaService().IsRepeatTitle(CityName);
            }

            if (IsRepeatCityName)
            {
                JscriptMsg("地区名不能重复！", "");
            }
            else
            {
                // Saves in a fixed order: the area, then its price rules, then its article. A
                // parse or save error stops at that step, leaves the earlier steps written, and
                // its message is shown by the catch below.
                try
                {
                    area.id = id;
                    area.cityId = cityID;
                    area.status = rbQiyong.Checked ? 1 : 0;
                    area.name = CityName == null ? NationalCityName : CityName;
                    area.unifyCity = this.txtUnifyCity.Text;
                    new AreaService().Save(area);
                    List<AreaPriceRule> list = new List<AreaPriceRule>();
                    //保存区域部分
                    SaveAreaPriceRule(area, list);
                    //保存资源文件部分
                    SaveAreaPriceFileResources(cityID, area);

                    // Looks up service packages by the area name just saved and only warns when
                    // there are none; nothing already saved is undone.
                    var p = new PackageService().GetCityPackage(area.name);
                    if (p == null || !p.Any())
                    {
                        JscriptMsg($"{CityName}区域信息修改成功，但是没有添加服务项目！");
                    }
                }
                catch (Exception ex)
                {
                    // Shows the exception text, for example the FormatException from decimal.Parse
                    // when a price box is empty or not a number.
                    JscriptMsg($"{ex.Message}", string.Empty);
                }
            }
        }


        /// <summary>
        /// 添加和编辑操作：保存文件资源
        /// </summary>
        /// <param name="cityID">新添加的城市编码</param>
        /// <param name="area">相关的区域信息</param>
        private void SaveAreaPriceFileResources(long cityID, Area area)
        {
            // Both branches save the article through DoEdit and send the user back to
            // area_list.aspx only when it returns true; on false, DoEdit has already shown the
            // reason.
            if (this.action == "edit")
            {
                if (DoEdit(area.cityId, area.name))
                {
                    JscriptMsg("修改信息成功！", "area_list.aspx");
                }
            }
            else
            {
                if (DoEdit(cityID, area.name))
                {
                    JscriptMsg("修改信息成功！", "area_list.aspx");
                }
            }
        }

        private void SaveAreaPriceRule(Area area, List<AreaPriceRule> list)
        {
            // One rule per CarType value, so every enum value needs its full set of fourteen boxes
            // on the page.
            foreach (CarType item in Enum.GetValues(typeof(CarType)))
            {
                int key = (int)item;
                AreaPriceRule model = new AreaPriceRule();
                model.carTypeId = key;
                // Rules are keyed by the area's cityId, the same key ShowAreaPriceRule uses to
                // read them back.
                model.cityId = area.cityId;
                model.startMileagePrice = decimal.Parse(((TextBox)this.FindControl("txt_startMileagePrice_" + model.carTypeId)).Text);
                model.startMileage = decimal.Parse(((TextBox)this.FindControl("txt_startMileage_" + model.carTypeId)).Text);
                model.overStartMileagePrice = decimal.Parse(((TextBox)this.FindControl("txt_overStartMileagePrice_" + model.carTypeId)).Text);
                model.manpowerPrice = decimal.Parse(((TextBox)this.FindControl("txt_manpowerPrice_" + model.carTypeId)).Text);
                // Free load time is parsed as an int, so a value like 1.5 throws here, while the
                // other boxes accept decimals.
                model.loadUnloadFreeTime = int.Parse(((TextBox)this.FindControl("txt_loadUnloadFreeTime_" + model.carTypeId)).Text);
                model.loadUnloadTimeOutPrice = decimal.Parse(((TextBox)this.FindControl("txt_loadUnloadTimeOutPrice_" + model.carTypeId)).Text);
                model.SysCommissionPrice1 = decimal.Parse(((TextBox)this.FindControl("txt_SysCommissionPrice1_" + model.carTypeId)).Text);
                model.SysCommissionPrice2 = decimal.Parse(((TextBox)this.FindControl("txt_SysCommissionPrice2_" + model.carTypeId)).Text);
                model.SysCommissionPrice3 = decimal.Parse(((TextBox)this.FindControl("txt_SysCommissionPrice3_" + model.carTypeId)).Text);
                model.outWorkStartTime = decimal.Parse(((TextBox)this.FindControl("txt_outWorkStartTime_" + model.carTypeId)).Text);
                model.outWorkEndTime = decimal.Parse(((TextBox)this.FindControl("txt_outWorkEndTime_" + model.carTypeId)).Text);
                model.outWorkPrice = decimal.Parse(((TextBox)this.FindControl("txt_outWorkPrice_" + model.carTypeId)).Text);
                model.outWorkPriceByMin = decimal.Parse(((TextBox)this.FindControl("txt_outWorkPriceByMin_" + model.carTypeId)).Text);
                model.manpowerTimeOutPrice = decimal.Parse(((TextBox)this.FindControl("txt_manpowerTimeOutPrice_" + model.carTypeId)).Text);
                list.Add(model);
            }
            // The whole list is saved in one call, and only after every box has parsed; a parse
            // error above saves none of the rules.
            new AreaPriceRuleService().SaveAreaPriceRuleList(list);
        }
        /// <summary>
        ///编辑城市文件资源，显示对应的计价规则信息
        /// </summary>
        /// <param name="key">城市ID</param>
        public void ShowInfo(long key, bool IsLook = false)
        {

            //获取数据库对应的计价文章-->客户端展示
            this.models = new ArticleService().GetModelByCity(key);
            //获取城市ID对应的系统推荐常用城市对象
            var area = new AreaService().getModelByCityId(key.ToString().ToInt());
            //无数据不再执行后续代码，直接返回
            if (this.models == null)
            {
                // Without an article, the title, content, unified-city box and client checkboxes
                // keep their current values, and a look view stays editable.
                return;
            }
            //显示文章标题和文章内容
            this.txtContent.Value = this.models.content;
            this.txtTitle.Text = this.models.title;
            // Replaces the unified-city text that ShowAreaPriceRule set from the page's model with
            // the value from the area found by city id.
            this.txtUnifyCity.Text = area.unifyCity;
            //查看文件资源时，隔离修改操作
            if (IsLook)
            {
                this.txtContent.Disabled = false; //true隔离
                // Look mode locks the title and both client checkboxes and hides the submit
                // button, so the page cannot post changes.
                this.txtTitle.Enabled = false; //false隔离
                this.cbShipper.Enabled = false;
                this.cbDriver.Enabled = false;
                this.btnSubmit.Visible = false;//查看文件资源，无需提交【隔离】
            }
            //选择货主设备
            if (models.category == 1)
            {
                // Category 1 is shipper only, 2 is driver only and 3 is both; DoEdit writes the
                // same codes back from these checkboxes.
                this.cbShipper.Checked = true;
            }
            //选择司机设备
            if (models.category == 2)
            {
                this.cbDriver.Checked = true;
            }
            //选择【货主司机】都支持计价规则
            if (models.category == 3)
            {
                this.cbShipper.Checked = true;
                this.cbDriver.Checked = true;
            }

        }

        /// <summary>
        ///编辑城市文件资源，添加或编辑文章（文章的计价规则对象）
        /// </summary>
        /// <param name="key">城市ID</param>
        /// <param name="cityName">城市名</param>
        public bool DoEdit(long key, string cityName)
        {
            //根据城市ID找出提供计价规则的文章
            if (!key.Equals(0))
            {
                // A key of 0 skips the lookup and keeps whatever article the page already holds in
                // models.
                this.models = new ArticleService().GetModelByCity(key);
            }
            //数据无编辑，创建实体添加
            if (this.models == null)
            {
                // No article for this city yet, so a new one is created and saved below.
                this.models = new Article();
            }
            // If the typed title does not contain the city name, it is replaced: for city 南京, the
            // title 价格 becomes 南京计价规则, while a title already containing 南京 is kept.
            bool result = false;
            //计价文章的得名称拥有当前城市
            if (!(this.txtTitle.Text).Contains(cityName))
            {
                //当前地区重命名为“[cityName]计价规则”
                this.txtTitle.Text = cityName + "计价规则";
            }
            //判断原来的文章名字和数据库的实体的名字不完全相同，判断是否重复主键
            if ((this.models.title) != (this.txtTitle.Text.Trim()))
            {
                // The duplicate-title check runs only when the title differs from the stored one,
                // so saving an unchanged title does not match itself.
                result = new ArticleService().IsRepeatTitle(this.txtTitle.Text);
            }
            if (result)
            {
                JscriptMsg("标题不能重复！", "");
                return false;
            }
            // Category starts at 0 and each later check overrides it: shipper alone gives 1,
            // driver alone gives 2 and both give 3; none leaves 0, which is rejected below.
            this.models.category = 0;
            //货主选中
            if (cbShipper.Checked)
            {
                this.models.category = 1;
            }
            //司机选中
            if (cbDriver.Checked)
            {
                this.models.category = 2;
            }
            //货主司机都选中
            if (cbShipper.Checked && cbDriver.Checked)
            {
                this.models.category = 3;
            }
            this.models.content = txtContent.Value;
            this.models.title = txtTitle.Text;
            this.models.createTime = DateTime.Now;
            this.models.key = key.ToString(); //当前城市ID ,前端保存的是区名
            this.models.location = "2";//计价规则默认为2，区分前端车价页和文章内容
            // Validation runs after the fields are copied into models but before Save, so a
            // rejected edit changes only the in-memory article.
            if (this.models.category == 0)
            {
                JscriptMsg("请选择客户端！", "");
                return false;
            }
            if (String.IsNullOrEmpty(this.models.content))
            {
                JscriptMsg("请填写内容！", "");
                return false;
            }
            //清空cityName引用类型参数
            cityName = string.Empty;
            // Returns true only after the save; every rejection above returns false after showing
            // its message.
            new ArticleService().Save(this.models);
            return true;
        }

        /// <summary>
        /// 保存的e.Handle内部调用的方法；
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {

            //①当选“开放全国”单选按钮时
            bool flag = this.IsOpenFullCity.Checked;
            // National path: the national checkbox is on for a page with no area id, or the city
            // hidden field converts to 0. In either case the area is saved under city code 1.
            if ((flag && this.hfId.Value.Equals(""))
                || (hfCity.Value.ToInt() == 0))
            {
                this.makeCity(hfId.Value.ToGuid(), Convert.ToInt64(NationalCityCode));//1代表"全国”
            }
            //②当编辑二级目录（如，江苏）时
            else if (this.hfId.Value.Equals("0000"))
            {
                //查找编辑的省份名称
                string city = new CityService().GetModel(hfCity.Value.ToInt()).name;
                //根据省份查找一级目录
                var items = new CityService().GetListByPronce(hfCity.Value.ToInt());
                // Province path: hfCity holds the province id, and an area is created for each of
                // its cities that has no area with the same name yet; cities that already have one
                // are left unchanged.
                foreach (var item in items)
                {
                    //判断：二级目录已经创建不进行“添加”执行“编辑”方法
                    bool isAdd = new AreaService().GetAreaByName(item.name) == null ? true : false;
                    if (isAdd)
                    {
                        // Guid.Empty is passed as the id, so makeCity looks up that id and sets it
                        // on the area it saves.
                        this.makeCity(Guid.Empty, item.id);
                    }
                }
            }
            //新添加的城市
            else
            {
                // Single-city path: saves the area given by hfId for the city in hfCity.
                this.makeCity(this.hfId.Value.ToGuid(), hfCity.Value.ToInt());    //该用一级目录
            }
        }
    }
}
