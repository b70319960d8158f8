/*
 * Passes adding, listing, looking up and deleting of shared files straight to one ShareFilesDA
 * instance and adds no checks of its own. Results come back in the data layer's shapes: Result,
 * DataSet, DataRow or bool.
 */
using System.Data;
using LANBEREX.DORTELOR.Entity;
using LANBEREX.DORTELOR.DA;
namespace LANBEREX.DORTELOR.BL
{
    /// <summary>
    /// 共享文件业务层
    /// </summary>
    public class ShareFilesBL
    {
        ShareFilesDA da = new ShareFilesDA();

        /// <summary>
        /// 添加共享文件
        /// </summary>
        public Result Add(ShareFiles file)
        {
            return da.Add(file);
        }

        /// <summary>
        /// 所有共享文件
        /// </summary>
        public DataSet GetAllFile()
        {
            return da.GetFiles();
        }

        /// <summary>
        /// 按ID取共享文件
        /// </summary>
        public DataRow GetModel(string ID)
        {
            // The ID stays a string here and goes to the data layer unchanged.
            return da.GetFile(ID);
        }

        /// <summary>
        /// 按ID删除共享文件
        /// </summary>
        public bool Delete(string ID)
        {
            return da.Delete(ID);
        }
    }
}
