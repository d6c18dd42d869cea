/*
 * Hooks the plugin into the CAD host. At load it finds its own folder, loads the block template
 * drawing kept there and subscribes to document events. HandleUnline then sets the registration
 * and activation flags from a value stored in a local file. The network check (skjcgetnet, also
 * run once when the first document is created) reports back through NetRequestFinished. Depending
 * on the result type, that callback runs the registration command, starts a two-second polling
 * timer, stops the timer on approval, or counts the stored value down by one on a network error.
 * Document events keep the drawing scale in PublicData current and report point counts when a
 * drawing closes, and ff uses LayerPropertyForm to place blocks, renumber points or place a
 * legend.
 */
using System;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.Runtime;
using System.Diagnostics;
using System.Collections.Generic;
using ZwSoft.ZwCAD.Windows;
using System.Windows.Forms;
using ValdaRex.dlg;
using ValdaRex.bll;
using ValdaRex.model;
using ValdaRex.util;
using ValdaRex.algorithm;
using System.IO;
using GenSerialNum;
using ValdaRex.webcall;
using Application = ZwSoft.ZwCAD.ApplicationServices.Application;

namespace ValdaRex.cmd
{
    /// <summary>
    /// The host calls Initialize when it loads the plugin and Terminate when it unloads it, and the
    /// CommandMethod attributes below register the methods as typed commands.
    /// </summary>
    public class CmdOperator : IExtensionApplication
    {
        /// <summary>
        /// Created by the first ff call and then reused, so the dialog keeps its last choices
        /// between calls.
        /// </summary>
        private LayerPropertyForm setupForm = null;
        /// <summary>
        /// Holds the value HandleUnline read from the local file. NetRequestFinished uses it on a
        /// network error to decide whether to write back a value one lower or to ask for
        /// activation.
        /// </summary>
        private int file_ival = 0;
        /// <summary>
        /// Stays null until the first "not yet approved" result. Once it is set, NetRequestFinished
        /// starts no second timer, and a later approval also shows a message box.
        /// </summary>
        private System.Windows.Forms.Timer net_req_timer;

        public void Initialize()
        {
            try
            {
                // The template drawing is looked for beside the loaded assembly, so the path is
                // built from the assembly location and not from the working directory.
                PublicData.Pub_Dll_Path = Path.GetDirectoryName(this.GetType().Assembly.Location);
                PublicData.Pub_Blk_Dwg_Path_File = Path.Combine(PublicData.Pub_Dll_Path, "quanora.dwg");

                Application.DocumentManager.DocumentActivated += new DocumentCollectionEventHandler(DocumentManager_DocumentActivated);
                Application.DocumentManager.DocumentCreated += new DocumentCollectionEventHandler(DocumentManager_DocumentCreated);
                Application.DocumentManager.DocumentToBeDestroyed += new DocumentCollectionEventHandler(DocumentManager_DocumentToBeDestroyed);
                // Runs before the template and ini settings load, so the registration flags are
                // already set when they do.
                HandleUnline();
                //测点类型
                TestDlg blkTypeDlg = new TestDlg();

                PublicData.LoadBlkTmpDatabase(PublicData.Pub_Blk_Dwg_Path_File);
                PublicData.LoadIniPara();
                PublicData.StartProcess("public", 1);
            }
            catch (System.Exception e)
            {
                // Any failure during load is shown in a message box instead of reaching the host,
                // and every step after the failing one is skipped.
                MsgBox.Error("出错了:" + e.Message);
            }
        }

        public void Terminate()
        {
            PublicData.FreeTempResource();
        }

        private void DocumentManager_DocumentCreated(object sender, DocumentCollectionEventArgs e)
        {
            // Only the first created document runs the network check. Setting Init_Finished stops
            // later documents from repeating it.
            if (!PublicData.Init_Finished)
            {
                skjcgetnet();
                PublicData.Init_Finished = true;
            }
        }

        private void DocumentManager_DocumentToBeDestroyed(object sender, DocumentCollectionEventArgs e)
        {
            try
            {
                int nHashCode = e.Document.GetHashCode();
                // Forms are stored per document, keyed by the document's hash code. A closing
                // document only reports a count if a form with points was stored under the same
                // key.
                if (PublicData.documentSetupFormDic.ContainsKey(nHashCode))
                {
                    LayerPropertyForm dlg = PublicData.documentSetupFormDic[nHashCode] as LayerPropertyForm;
                    if (dlg != null && dlg.MeasurePointCount > 0)
                    {
                        // Drops the folder part of the full path: for D:\work\x.dwg the last
                        // backslash is found and "x.dwg" remains, and a name without a backslash
                        // is used whole.
                        int nIndex = e.Document.Name.LastIndexOf('\\');
                        string strDwgName = nIndex < 0 ? e.Document.Name : e.Document.Name.Substring(nIndex + 1);
                        Debug.WriteLine(string.Format("{0}被关闭了,测点个数:{1}(蓝岸工程)\n", e.Document.Name, dlg.MeasurePointCount));

                        //记录测点数
                        MyNetProcess.SendPointTask(null, SkCadUtil.GetCadInfo(), strDwgName, dlg.MeasurePointCount);
                    }
                }
            }
            catch
            {
                //其他异常，不予考虑
            }
        }
        /// <summary>
        /// 每次激活CAD文件时，读取其当前图纸关联的比例尺
        /// </summary>
        public void DocumentManager_DocumentActivated(object sender, DocumentCollectionEventArgs e)
        {
            if (e.Document == null) return;
            try
            {
                // Reads the custom data stored under "QuanoraData_0_001" in the working database.
                // A drawing without it, or a failed read, resets the scale to 1.0, so the previous
                // drawing's scale never carries over.
                CustData custData = SkCadUtil.ReadCustData<CustData>(HostApplicationServices.WorkingDatabase, "QuanoraData_0_001");

                if (custData != null)
                {
                    PublicData.Pub_BiLi_Scale = custData.BiLi_Scale;
                    SkCadUtil.WriteMessage(string.Format("测点比例1:{0}(蓝岸工程)\n", custData.BiLi_Scale));
                }
                else
                {
                    PublicData.Pub_BiLi_Scale = 1.0;
                }

            }
            catch (System.Exception ex)
            {
                PublicData.Pub_BiLi_Scale = 1.0;
                SkCadUtil.WriteMessage("读取测点比例出错了:" + ex.Message + "\n");
            }
        }
        private void HandleUnline()
        {
            // A positive stored value leaves registration on and -999 turns it off. Zero or any
            // other negative value leaves it on but sets Pub_Req_Jihuo, which asks for online
            // activation.
            PublicData.Pub_Req_Jihuo = false;
            PublicData.Pub_Reg_State = true;
            file_ival = PublicData.ReadBinnaryFile();
            if (file_ival > 0)
            {
                PublicData.Pub_Reg_State = true;
            }
            else if (file_ival == -999) //this case for test
            {
                PublicData.Pub_Reg_State = false;
            }
            else
            {
                SkCadUtil.WriteMessageForSafe("\n请联网激活一下监测CAD插件\n");
                PublicData.Pub_Req_Jihuo = true;
            }
        }
        /// <summary>
        /// 网络线程启动，用户审核过程
        /// </summary>
        public void NetRequestFinished(object obj)
        {
            // obj must be a CustProceeObj. Type 0 opens registration, 1 means not yet approved, 2
            // means approved, and a negative type is a network failure described by Msg.
            CustProceeObj res = obj as CustProceeObj;
            if (res.Type == 0)
            {
                SkCadUtil.SendCmd("skjcuserreg", true);
            }
            else if (res.Type == 1)
            {
                PublicData.Pub_Reg_State = false;
                if (net_req_timer == null)
                {
                    SkCadUtil.WriteMessageForSafe("蓝岸工程CAD插件还未审核\n");
                    // Polling starts once only. The Type 1 results that the timer's own requests
                    // bring back find net_req_timer already set.
                    StartTimerNetReq();
                }
            }
            else if (res.Type == 2)  //此处Pub_Reg_State置为true后，工作才没有被中止
            {
                PublicData.Pub_Reg_State = true;
                SkCadUtil.WriteMessageForSafe("欢迎使用蓝岸工程CAD插件\n");
                // With no timer running, an approval on the very first check shows only the
                // command line greeting and no message box.
                if (net_req_timer != null)
                {
                    net_req_timer.Stop();
                    MsgBox.Info("蓝岸工程CAD插件审核已通过，欢迎使用！");
                }
            }
            else if (res.Type < 0)  //网络错误时，如果联网前已激活过，则激活的剩余天数减一天
            {
                SkCadUtil.WriteMessageForSafe(string.Format("\n{0},js:{1}\n", res.Msg, file_ival));
                if (file_ival > 0)
                {
                    // Each failed check counts the stored value down by one: a stored 30 becomes
                    // 29, then 28. When it reaches zero, the next load's HandleUnline asks for
                    // activation.
                    PublicData.WriteBinnaryFile(file_ival - 1);
                    int s = PublicData.ReadBinnaryFile();
                }
                else if (file_ival <= 0 && file_ival != -999)
                {
                    // Zero or a negative value other than -999 flags that online activation is
                    // needed.
                    PublicData.Pub_Req_Jihuo = true;
                }
            }
        }

        private void StartTimerNetReq()
        {
            // A fresh Windows Forms timer is made on each call. It ticks on the thread running the
            // message loop and sends a network request every 2000 ms until a Type 2 result stops
            // it.
            net_req_timer = new System.Windows.Forms.Timer();
            net_req_timer.Interval = 2000;
            net_req_timer.Tick += Net_Req_Tm_Tick;
            net_req_timer.Start();
        }

        private void Net_Req_Tm_Tick(object sender, EventArgs e)
        {
            MyNetProcess.Run(new MyNetProcess.NetResWt(NetRequestFinished));
        }

        [CommandMethod("skjcuserreg")]
        public void skjcuserreg()
        {
            // Registration stays off while the dialog is open. Only a later Type 2 result turns it
            // back on.
            PublicData.Pub_Reg_State = false;
            UserRegForm xy = new UserRegForm();
            // The shared context is saved before the dialog opens and put back only on the cancel
            // path that starts polling.
            System.Threading.SynchronizationContext bakContext = PublicData.mainThreadSynContext;
            if (xy.ShowDialog() == DialogResult.OK)
            {
                SkCadUtil.WriteMessageForSafe("监测CAD插件审核通过了，感谢你的使用！\n");
            }
            else
            {
                // A cancelled dialog with a user name entered starts polling for approval. With an
                // empty name the command just ends.
                if (!xy.UserName.Equals(""))
                {
                    PublicData.mainThreadSynContext = bakContext;
                    StartTimerNetReq();
                }
            }
        }
        /// <summary>
        /// 读取线路得到有网络了，就手动去读取激活，未审核信息
        /// </summary>
        [CommandMethod("skjcgetnet")]
        public void skjcgetnet()
        {
            // Runs the same check as the first document creation, and the result arrives in
            // NetRequestFinished.
            MyNetProcess.Run(new MyNetProcess.NetResWt(NetRequestFinished));
        }

        /// <summary>
        /// 添加附助线功能
        /// </summary>
        [CommandMethod("skf1")]
        public void skf1()
        {
            // Puts the helper line entities into the block definition, then refreshes the
            // references so blocks already placed show the change. skf0 removes them the same way.
            SkBlockHelper.AddFuZhuXianEntityToBlock(PublicData.Pub_FuZhuXian_DbVal);
            SkBlockHelper.UpdateBlockRefrence();
        }

        [CommandMethod("skf0")]
        public void skf0()
        {
            SkBlockHelper.RemoveFuZhuXianEntityFromBlock();
            SkBlockHelper.UpdateBlockRefrence();
        }

        [CommandMethod("ff")]
        public void ff()
        {
            if (setupForm == null)
            {
                setupForm = new LayerPropertyForm();
            }
            // Repeats the last placement without opening the dialog when IsPopDlg is false and a
            // block name is remembered. Clearing LastPlacedBlkName makes the next ff open the
            // dialog again.
            if (!PublicData.IsPopDlg && !PublicData.LastPlacedBlkName.Equals(""))
            {
                BllHelper.PlaceBlock(PublicData.LastPlacedBlkName, setupForm);
            }
            else
            {


                if (DialogResult.OK == setupForm.ShowDialog())
                {
                    PublicData.IsPopDlg = false;

                    if (LayerPropertyForm.CODE_PLACE_POINT == setupForm.ResultTypeValue)
                    {
                        // The first character of the result is dropped to get the block name, so
                        // "$abc" places "abc".
                        BllHelper.PlaceBlock(setupForm.ResultStr.Substring(1), setupForm);
                    }
                    else if (LayerPropertyForm.KEY_PLACE_POINT == setupForm.ResultTypeValue)
                    {
                        BllHelper.PlaceBlock(setupForm.LayerProperty.LayerName.Substring(1), setupForm);
                    }
                    else if (LayerPropertyForm.MANUAL_NAME_POINT == setupForm.ResultTypeValue)
                    {
                        Database workingDb = SkCadUtil.GetWorkingDatabase();
                        int beginNum = Convert.ToInt32(setupForm.ResultStr);
                        // The layer of the first selected entity alone picks the name prefix for
                        // the whole batch.
                        List<Entity> inputEntityLst = SkEntityHelper.GetSelectionHoles(workingDb, true);
                        if (inputEntityLst.Count > 0)
                        {

                            int nbeginNum = SkEditorHelper.GetIntValue("请输入测点开始序号：", 1);

                            // GetIntValue gives -1 on cancel, so a cancel or any number below 1
                            // skips renumbering.
                            if (nbeginNum > 0)
                            {
                                SkLayerProperty skLayerProperty = SkLayerHelper.GetLayerProperty(PublicData.Pub_AllLayerNameLst, inputEntityLst[0].Layer);
                                // Points on a layer outside the list have no prefix and are left as they are.
                                if (skLayerProperty != null)
                                {
                                    MyReNamePointEx reName = new MyReNamePointEx(skLayerProperty.NamePreStr, nbeginNum);
                                    SkEntityHelper.BatchAlertPointName(workingDb, inputEntityLst, skLayerProperty.NamePreStr, reName);
                                    SkCadUtil.GetEditor().UpdateScreen();
                                    SkCadUtil.SendEscKey();
                                    PublicData.LastPlacedBlkName = string.Empty;
                                }
                            }

                        }

                    }
                    else if (LayerPropertyForm.PLACE_TULI == setupForm.ResultTypeValue)
                    {
                        TuliHelper.PlaceTuli();
                        PublicData.LastPlacedBlkName = string.Empty;
                    }
                    else if (LayerPropertyForm.PLACE_ZhiBeiZheng == setupForm.ResultTypeValue)
                    {
                        // The block name comes from the layer entry at ZBZ_LIST_INDEX, with its
                        // first character dropped as above.
                        BllHelper.PlaceBlock(PublicData.Pub_AllLayerNameLst[PublicData.ZBZ_LIST_INDEX].LayerName.Substring(1), setupForm);
                        PublicData.LastPlacedBlkName = string.Empty; //方便重启后，弹出对话框让用户选择
                    }
                    // Cleared after every OK result so an old value can't feed the next run.
                    setupForm.ResultStr = string.Empty;
                }

            }

        }
    }
}
