/*
 * Stores the paths of uploaded files as C_CarResources rows and reads them back by id.
 */
using System;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class C_CarResourcesService : ServiceBase<C_CarResources>
    {
        /// <summary>
        /// 记下已上传附件的路径，返回其 id
        /// </summary>
        public string AddPictureOrFile(string path)
        {
            var model = new C_CarResources { path = path, createTime = DateTime.Now };
            Insert(model);
            // Reads the id from the model after Insert and returns it as text, for the caller to
            // keep as the file's reference.
            return model.id.ToString();
        }

        public C_CarResources GetPictureOrFile(string id)
        {
            return GetModel(id);
        }
    }
}
