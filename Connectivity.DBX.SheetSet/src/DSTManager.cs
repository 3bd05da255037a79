/*
 * Creates a sheet set database from a template through the COM sheet set manager, then sets and
 * prints its description while the database is locked, and unlocks it.
 */
using System;
using ACSMCOMPONENTS24Lib;
// COM组件调用
namespace Connectivity.DBX.SheetSet
{
    public class DSTManager
    {
        public static void CreateDSTFile(string dstFullFileName, string dstTemplateName)
        {
            //获取sheetSet管理器
            AcSmSheetSetMgr smSheetSet = new AcSmSheetSetMgr();
            //创建图纸集文件路径名.dst， 在创建的时候使用到了.dst文件的模板.dwt文件，所以需要问题模版所在的路径
            AcSmDatabase dataBase = smSheetSet.CreateDatabase(dstFullFileName, dstTemplateName, true);
            //锁定图纸集系统
            dataBase.LockDb(dataBase);
            //图纸集系统
            AcSmSheetSet sSet = dataBase.GetSheetSet();
            //设置图纸集描述
            sSet.SetDesc("test Desc");
            Console.WriteLine(sSet.GetDesc());
            // Passing true commits the description edit made while the database was locked.
            dataBase.UnlockDb(dataBase, true);
        }
    }
}
