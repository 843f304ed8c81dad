/*
 * Shared base page for the car-management screens that turns ids stored on car records into
 * display text and picture links for markup and derived pages. Each name helper builds a fresh
 * service, looks the id up and returns the name, or an empty string when the id is null, not found
 * or the lookup throws. GetPictureUrl resolves an id to a stored path, first among car resources
 * and then in the picture library, and converts it to a temporary link through the Aliyun OSS
 * helper. GetDriverPictureHtml wraps that link in an img tag, and GetDriverResourcesPdf returns it
 * bare.
 */
using RENVENIX.Content.Model;
using RENVENIX.Content.Model.Ext.CarManageMent;
using RENVENIX.Content.Service;
using RENVENIX.Content.Service.Base.CarManageMnet;
using RENVENIX.Repository;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace RENVENIX.Web.admin.other.carManagement
{
    public class carMainPage : ManagePage
    {
        /// <summary>
        /// 根据Id获取城市名称
        /// </summary>
        /// <returns></returns>
        public string GetCityNameById(object id)
        {
            if (id == null)
            {
                return "";
            }
            else
            {
                try
                {
                    CityService _cityService = new CityService();
                    // Convert.ToInt64 throws on text such as "abc", and the catch below turns that
                    // into an empty name, so callers cannot tell a bad id from an unknown one.
                    City _city = _cityService.GetModel(Convert.ToInt64(id));
                    if(_city != null)
                    {
                        return _city.name;
                    }else
                    {
                        return "";
                    }
                }
                catch
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// 获取车型
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetcCarType(object id)
        {
            if (id == null)
            {
                return "";
            }
            else
            {
                try
                {
                    CarTypeService _carService = new CarTypeService();
                    // The id is passed as its ToString() text, and a found type yields its
                    // typeName.
                    C_CarType _car = _carService.GetCarType(id.ToString());
                    if (_car != null)
                    {
                        return _car.typeName;
                    }
                    else
                    {
                        return "";
                    }
                }
                catch
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// 获取品牌
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetCarBrand(object id)
        {
            if (id == null)
            {
                return "";
            }
            else
            {
                try
                {
                    CarBrandService _brandService = new CarBrandService();
                    C_CarBrand _car = _brandService.GetCarBrand(id.ToString());
                    if (_car != null)
                    {
                        // Brands display their nickName; a brand that is not found and a lookup
                        // that fails both end in the empty string.
                        return _car.nickName;
                    }
                }
                catch
                {
                    return "";
                }
                return "";
            }
        }
        /// <summary>
        /// 车辆失效类型
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetCarInvalidType(object id)
        {
            if (id == null)
            {
                return "";
            }
            else
            {
                try
                {
                    // Only the codes "1" (已过户) and "2" (已报废) have text; any other value, such as
                    // "0" or "3", falls through to the empty string.
                    switch (id.ToString())
                    {
                        case "1":
                            return "已过户";
                        case "2":
                            return "已报废";
                    }
                }
                catch
                {
                    return "";
                }
                return "";
            }
        }

        /// <summary>
        /// 获取图片
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetPictureUrl(object id)
        {
            // Fallback image path, used when the id is blank or matches neither store; it still
            // goes through GetTempUrl below.
            string fileUrl = "/upload/carResources/def.jpg";
            if (!string.IsNullOrWhiteSpace(id?.ToString()))
            {

                #region 先去车牌附件查，再查图片库
                // Car resources are checked first, and the picture library is queried only when no
                // resource row matches, so a resource with the same id wins.
                C_CarResources carResources = new C_CarResourcesService().GetPictureOrFile(id.ToString());
                if (carResources != null)
                    fileUrl = carResources.path;
                else
                {
                    Picture pictureModel = AppService.PictureService.GetPicture(id.ToString());
                    fileUrl = pictureModel == null ? fileUrl : pictureModel.path;
                }

                #endregion
            }
            // Every branch, the default path included, ends here, where the OSS helper converts
            // the path with its environment chosen by ConfigService.IsDev.
            var oss = new Common.Aliyun.OSS.AliyunOSSHelper(ConfigService.IsDev);
            return oss.GetTempUrl(fileUrl);
        }

        /// <summary>
        /// 获取司机资源--图片
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetDriverPictureHtml(object id)
        {
            // A null id gives no markup at all, while an empty string still yields an img tag for
            // the default picture; the URL is attribute-encoded before it goes into the
            // single-quoted src.
            if(id == null)
            {
                return "";
            }else
            return string.Format("<img src='{0}' style='width:99%;height:auto'/>", HttpUtility.HtmlAttributeEncode(GetPictureUrl(id)));
        }

        
        /// <summary>
        /// 获取司机资源--文件
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetDriverResourcesPdf(object id)
        {
            if (id == null)
            {
                return "";
            }
            // Returns the bare temporary URL with no img wrapper; a null id gives an empty string.
            return GetPictureUrl(id);
        }

        
    }
}
