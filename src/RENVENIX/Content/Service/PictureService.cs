/*
 * Stores Picture rows and finds them by id or by file MD5. AddPicture always inserts a new row
 * with a fresh Guid, so a caller that wants one row per file has to look up the MD5 first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class PictureService : ServiceBase<Picture>
    {
        public Picture GetPicture(string id)
        {
            return FirstOrDefault("select * from [Picture] where id=@0", id);
        }

        /// <summary>
        /// Returns the same result as GetPicture.
        /// </summary>
        public Picture GetPicturebyid(string id)
        {
            return GetPicture(id);
        }

        /// <summary>
        /// 按文件 MD5 取已上传的图片（同一文件不重复保存）
        /// </summary>
        public Picture GetPictureByFileMd5(string md5)
        {
            return FirstOrDefault("select * from [Picture] where fileMd5=@0", md5);
        }

        public Picture AddPicture(string path, string md5)
        {
            // The id and createTime are set here and the same object is returned, so the caller
            // gets the new id without reading the row back.
            var picture = new Picture { id = Guid.NewGuid(), path = path, fileMd5 = md5, createTime = DateTime.Now };
            Insert(picture);
            return picture;
        }
    }
}
