/*
 * Sends game requests to the server over HTTP and routes replies back into player state and game
 * events. Each Req method builds a CSBody and calls SendData, which wraps it in a one-packet
 * CSPkgList with a fresh sequence number, records the send time in m_RequestInfoMap and queues it
 * in m_pkgList. The loop started by Init serializes and posts queued lists once a second, and
 * NetWorkCallBack matches each reply by sequence, dispatches its packets through m_CallBackMap by
 * command and clears the pending entry. Update has to be called periodically to expire requests
 * older than TimeOut seconds, and Init has to run before requests are sent, since it sets m_uri
 * and the handler table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using cspb;
using ProtoBuf;
using System.IO;
using BestHTTP;

namespace zoo
{
    public class GameNetHandler
    {
        /// <summary>
        /// Signature of every handler in m_CallBackMap; each receives the body of one packet from a
        /// reply.
        /// </summary>
        public delegate void NetWorkCallBackDelegate(CSBody body);

        public delegate void NetWorkAction<T1, T2>();

        /// <summary>
        /// Endpoint every queued package list is posted to; built from m_ServerAddr in Init and
        /// null before it.
        /// </summary>
        public Uri  m_uri ;
        private static GameNetHandler s_Instance;
        /// <summary>
        /// Fallback address, replaced in Init when server config entry 3 exists.
        /// </summary>
        private string m_ServerAddr = "http://203.0.113.10:9001/";
        private bool m_Init = false;
        /// <summary>
        /// Maps a reply or notification command to its handler; filled once in Init, and commands
        /// absent from it are ignored on arrival.
        /// </summary>
        private readonly Dictionary<Command, NetWorkCallBackDelegate> m_CallBackMap = new Dictionary<Command, NetWorkCallBackDelegate>();
        /// <summary>
        /// Package lists waiting to be posted; written by SendData and drained by the
        /// UpdateCallback loop, so both go through lock(m_pkgList).
        /// </summary>
        private readonly List<CSPkgList> m_pkgList = new List<CSPkgList>();
        /// <summary>
        /// Request timeout in whole seconds, set to 10 in the constructor.
        /// </summary>
        private readonly long m_TimeOut;
        private readonly Action m_Action;
        /// <summary>
        /// Last issued sequence number; starts at 0, so the first request gets 1.
        /// </summary>
        private long m_SeqId;

        /// <summary>
        /// Pending requests keyed by sequence number, holding send time in UTC ticks and the
        /// command; an entry leaves when its reply arrives or when Update expires it.
        /// </summary>
        private readonly Dictionary<Int64, RequestInfo> m_RequestInfoMap = new Dictionary<Int64, RequestInfo>(); 

        /// <summary>
        /// Counts DailyLoginNtf calls.
        /// </summary>
        int m_DailyLoginNtfCount = 0;

        private GameNetHandler()
        {
            m_TimeOut = 10;
            // Cached delegate handed to Loom.RunAsync in Init.
            m_Action = new Action(this.UpdateCallback);
        }

        private long TimeOut{ get { return m_TimeOut; } }

        /// <summary>
        /// Increments before returning, so every read yields a new number; reading it only to
        /// inspect the value consumes one.
        /// </summary>
        private long GetSeqId
        {
            get
            {
                ++m_SeqId;
                return m_SeqId;
            }
        }

        public static GameNetHandler Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new GameNetHandler();
                }

                return s_Instance;
            }
        }

        /// <summary>
        /// Returns false and does nothing on repeat calls, which also keeps the Dictionary.Add
        /// calls below from throwing on duplicate commands.
        /// </summary>
        public bool Init()
        {
            if (m_Init)
            {
                return false;
            }

            /*----------------------配置表服务器地址初始化----------------------*/
            deploy.IPLIST config = GameConfig.Instance.ServerConfig.GetData(3);
            if (config != null)
            {
                m_ServerAddr = string.Format("Http://{0}:{1}/", config.ServerIp, config.ServerPort);
            }

            m_uri = new System.Uri(m_ServerAddr);

            HTTPManager.Setup();

            // Registers the handlers NetWorkCallBack dispatches to; a reply command with no entry
            // here is skipped silently.
            m_CallBackMap.Add(cspb.Command.kRegistPlayerRes, RegisterCallBack);
            m_CallBackMap.Add(cspb.Command.kAttrNtf, AttributeNtf);
            m_CallBackMap.Add(cspb.Command.kPetNtf, PetNtfCallBack);
            m_CallBackMap.Add(cspb.Command.kPetListRes, GetPetListCallBack);
            m_CallBackMap.Add(cspb.Command.kChipNtf, ChipNtfCallBack);
            m_CallBackMap.Add(cspb.Command.kChipListRes, ChipListRes);
            
            m_CallBackMap.Add(cspb.Command.kKeyRandomRes, KeyRandomRes);
            m_CallBackMap.Add(cspb.Command.kPetLevelUpRes, PetLevelUpRes);
            m_CallBackMap.Add(cspb.Command.kRandomItemRes, RandomItemRes);
            m_CallBackMap.Add(cspb.Command.kSignInNtf, DailyLoginNtf);
            m_CallBackMap.Add(cspb.Command.kSignInRes, DailyLoginRes);

            m_CallBackMap.Add(cspb.Command.kPetStarUpRes, PetStarUpRes);
            m_CallBackMap.Add(cspb.Command.kReportPetRes, ReportPetRes);
            m_CallBackMap.Add(cspb.Command.kServerTimeRes, ServerTimeRes);
            // UpdateCallback loops forever, so it is handed to Loom.RunAsync; called directly here
            // it would never return.
            Loom.RunAsync(m_Action);
            m_Init = true;
            return true;
        }

        public void Update()
        {
            //判断请求是否超时
            Dictionary<Int64, RequestInfo> requestMap = m_RequestInfoMap.ToDictionary(p => p.Key, p => p.Value);

            // Iterates a copy because expired entries are removed from m_RequestInfoMap inside the
            // loop, which would otherwise break the enumeration.
            foreach (KeyValuePair<long, RequestInfo> item in requestMap)
            {
                TimeSpan elapsed = new TimeSpan(System.DateTime.UtcNow.Ticks - item.Value.m_StartTime);

                // Elapsed time is truncated to whole seconds: with TimeOut 10, a request 9.9 s old
                // gives 9 and stays pending, while one 10.2 s old gives 10 and expires.
                long elapsedSeconds = (long)elapsed.TotalMilliseconds / 1000;

                if (elapsedSeconds >= TimeOut)
                {
                    // Removing before ErrorCallBack means a reply arriving later finds no entry
                    // and is discarded by NetWorkCallBack.
                    m_RequestInfoMap.Remove(item.Key);

                    ErrorCallBack((int)item.Value.m_CmdId);
                }
            }
        }

        /// <summary>
        /// Once per second, serializes each queued CSPkgList with protobuf-net and posts the bytes
        /// as the raw body of a POST to m_uri, with NetWorkCallBack as the completion handler; each
        /// list becomes its own request.
        /// </summary>
        public void UpdateCallback()
        {
            while (true)
            {
                lock (m_pkgList)
                {
                    // Enumerates a snapshot so a sent list can be removed from m_pkgList inside
                    // the loop; the lock keeps SendData from adding during the pass.
                    foreach (CSPkgList pkgs in m_pkgList.ToList())
                    {
                        byte[] data = new byte[0];
                        using (MemoryStream ms = new MemoryStream())
                        {
                            Serializer.Serialize(ms, pkgs);
                            data = ms.ToArray();
                        }

                        Action<HTTPRequest, HTTPResponse> handle = NetWorkCallBack;
                        HTTPRequest request = new  HTTPRequest(m_uri, HTTPMethods.Post,handle);

                        request.RawData = data;

                        request.Send ();
                        m_pkgList.Remove(pkgs);
                    }
                }

                System.Threading.Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Queues one command for sending; server account, client account and uid come from the
        /// current player, so CurrentPlayer must exist before any request.
        /// </summary>
        private void SendData(cspb.Command cmdId, cspb.CSBody bodydata)
        {
            CSPkg pkg = new CSPkg();
            CSPkgList pkgs = new CSPkgList();
            pkgs.pkgs.Add(pkg);
            pkgs.s_account = zooGame.Instance.CurrentPlayer.Id_Server;
            pkgs.c_account = zooGame.Instance.CurrentPlayer.Id_Client;
            pkgs.uid = zooGame.Instance.CurrentPlayer.UID;
            // The sequence number links the reply to this request in NetWorkCallBack and to its
            // timeout in Update.
            long seqId = GetSeqId;
            pkgs.seq = seqId;

            CSHead head = new CSHead();
            pkg.head = head;
            pkg.head.cmd = (int)cmdId;
            pkg.body = bodydata;

            RequestInfo reqInfo = new RequestInfo();
            reqInfo.m_StartTime = System.DateTime.UtcNow.Ticks;
            reqInfo.m_CmdId = cmdId;

            // Recorded before the package is queued so the pending entry exists by the time the
            // sender loop posts it; a duplicate sequence would make Add throw.
            m_RequestInfoMap.Add(seqId, reqInfo);

            lock (m_pkgList) m_pkgList.Add(pkgs);
        }

        /// <summary>
        /// Handles the result of one POST: with no response it logs and closes the loading dialog,
        /// leaving the pending entry for Update to expire; otherwise it deserializes the reply and,
        /// if its sequence is still pending, runs the handler for each packet in order.
        /// </summary>
        public void NetWorkCallBack(HTTPRequest req,HTTPResponse res)
        {
            if (res==null)
            {
                if (req !=null && req.Exception !=null)
                {
                    Debug.Log(req.Exception.Message);
                }
                else
                {
                    Debug.Log("NetWork Exception");
                }
                
                zooGame.Instance.CloseLoadingDialog();
                return;
            }
 
            MemoryStream ms = new MemoryStream(res.Data);
            CSPkgList res_pkgs =  Serializer.Deserialize<CSPkgList>(ms);

            bool find = m_RequestInfoMap.ContainsKey(res_pkgs.seq);
            if (find)
            {
                // Account and uid from the reply overwrite the player's values, so later SendData
                // calls carry whatever the server last returned.
                zooGame.Instance.CurrentPlayer.Id_Server = res_pkgs.s_account;
                zooGame.Instance.CurrentPlayer.UID = res_pkgs.uid;
                foreach (CSPkg pkg in res_pkgs.pkgs)
                {
                    // Packets whose command has no handler are skipped without logging.
                    find = m_CallBackMap.ContainsKey((cspb.Command)pkg.head.cmd);
                    if (find)
                    {
                        m_CallBackMap[(cspb.Command)pkg.head.cmd](pkg.body);
                    }
                }

                lock (m_RequestInfoMap)
                {
                    // Removed only after every handler for this reply has run.
                    m_RequestInfoMap.Remove(res_pkgs.seq);
                }
            }
            else
            {
                // Reached when Update already expired this sequence, so the late reply's packets
                // are discarded and no handler runs.
                Debug.Log(string.Format("Request Seq = {0} TimeOut", res_pkgs.seq));
            }
        }

        /// <summary>
        /// Timeout path: closes the loading dialog and fires NetTimeOutHandler with the command id
        /// of the expired request.
        /// </summary>
        private void ErrorCallBack(int cmdId)
        {
            zooGame.Instance.CloseLoadingDialog();
            zooGame.Instance.EventManager.NetTimeOutHandler.Fire(cmdId);

            Debug.Log(string.Format("Cmd = {0} TimeOut", cmdId));
        }

        //请求注册消息
        public void ReqRegister()
        {
            CSBody body = new CSBody();
            CSRegistPlayerReq request = new CSRegistPlayerReq();
            // Time.time is seconds since startup as a float; the cast drops the fraction, so 12.7
            // becomes 12.
            request.regist_time = (long)Time.time;
            body.regist_player_req = request;
            SendData(cspb.Command.kRegistPlayerReq, body);
        }

        public void RegisterCallBack(CSBody body)
        {

            CSRegistPlayerRes response = body.regist_player_res;

            // On success (ret 0) asks for sign-in info with flag 0, the pet list and the chip
            // list, each as a separate request.
            if (response.ret == 0)
            {
                ReqDailyLogin(0);
                ReqGetPetList();
                ReqChipList();
            }
            else
                Debug.Log("register failed errorcode = " + response.ret);
        }


        public void AttributeNtf(CSBody body)
        {
            CSAttrNtf attrs = body.attr_ntf;
            // Attributes are refreshed first so the getters below read the new values; then one
            // UserConsumeGoodChanged event fires per diamond, gold, flower or key attribute in the
            // list, with Gold mapped to COIN and Flower to HEART, and other ids fire nothing.
            zooGame.Instance.CurrentPlayer.RefreshPlayerAttr(attrs.attr_list);
            foreach (AttrInfo info in attrs.attr_list)
            {
                AttrId id = (AttrId)(info.id);
                if (id == AttrId.Diamond)
                {
                    int number = zooGame.Instance.CurrentPlayer.DiamondNumber;
                    zooGame.Instance.EventManager.UserConsumeGoodChanged.Fire(ConsumeType.DIAMOND, number);
                }
                else if (id == AttrId.Gold)
                {
                    int number = zooGame.Instance.CurrentPlayer.CoinNumber;
                    zooGame.Instance.EventManager.UserConsumeGoodChanged.Fire(ConsumeType.COIN, number);
                }
                else if (id == AttrId.Flower)
                {
                    int number = zooGame.Instance.CurrentPlayer.HeartNumber;
                    zooGame.Instance.EventManager.UserConsumeGoodChanged.Fire(ConsumeType.HEART, number);
                }
                else if (id == AttrId.CopperKey)
                {
                    int number = zooGame.Instance.CurrentPlayer.CopperKey;
                    zooGame.Instance.EventManager.UserConsumeGoodChanged.Fire(ConsumeType.COPPERKEY, number);
                }
                else if (id == AttrId.SilverKey)
                {
                    int number = zooGame.Instance.CurrentPlayer.SilverKey;
                    zooGame.Instance.EventManager.UserConsumeGoodChanged.Fire(ConsumeType.SILVERKEY, number);
                }
                else if (id == AttrId.GoldKey)
                {
                    int number = zooGame.Instance.CurrentPlayer.GoldKey;
                    zooGame.Instance.EventManager.UserConsumeGoodChanged.Fire(ConsumeType.GOLDKEY, number);
                }
            }
        }

        public void ReqGetPetList()
        {
            CSBody body = new CSBody();
            CSPetListReq request = new CSPetListReq();
            body.pet_list_req = request;
            SendData(cspb.Command.kPetListReq,body);
        }

        public void PetNtfCallBack(CSBody body)
        {
            // Pet notifications replace the player's pet list.
            CSPetNtf response = body.pet_ntf;
            zooGame.Instance.CurrentPlayer.RefreshPetList(response.pet_list);
        }

        public void GetPetListCallBack(CSBody body)
        {
            CSPetListRes response = body.pet_list_res;
        }
        
        public void ReqChipList()
        {
            CSBody body = new CSBody();
            CSChipListReq request = new CSChipListReq();
            body.chip_list_req = request;
            SendData(cspb.Command.kChipListReq, body);
        }

        public void ChipNtfCallBack(CSBody body)
        {
            // Chip notifications refresh the player's chip list.
            CSChipNtf response = body.chip_ntf;
            zooGame.Instance.CurrentPlayer.RefreshPetChipList(response.chip_list);
        }

        public void ChipListRes(CSBody body)
        {
            CSChipListRes response = body.chip_list_res;
        }

        public void ReqKeyRandom(KeyRandomType type)
        {
            // The loading dialog is closed by KeyRandomRes on reply or by ErrorCallBack on
            // timeout.
            zooGame.Instance.ShowLoadingDialog();
            CSBody body = new CSBody();
            CSKeyRandomReq request = new CSKeyRandomReq();
            request.random_type = (int)type;
            body.key_random_req = request;
            SendData(cspb.Command.kKeyRandomReq, body);
        }

        private void KeyRandomRes(CSBody body)
        {
            zooGame.Instance.CloseLoadingDialog();

            CSKeyRandomRes response = body.key_random_res;
            // Pool requests carry the pool in goods_list and draw requests carry the refreshed
            // pool in next_goods_list; for example an rGoldKeyBatch reply stores next_goods_list
            // as the gold key pool. Types matching no branch update no pool.
            if (response.ret == 0)
            {
                if (response.random_type == (int)KeyRandomType.rCopperKeyPool)
                {
                    UpdateCopperKeyPool(response.goods_list);
                }
                else if (response.random_type == (int)KeyRandomType.rCopperKey)
                {
                    UpdateCopperKeyPool(response.next_goods_list);
                }
                else if (response.random_type == (int)KeyRandomType.rGoldKeyPool)
                {
                    UpdateGoldKeyPool(response.goods_list);
                }
                else if (response.random_type == (int)KeyRandomType.rGoldKey || response.random_type == (int)KeyRandomType.rGoldKeyBatch)
                {
                    UpdateGoldKeyPool(response.next_goods_list);
                }
                else if (response.random_type == (int)KeyRandomType.rSilverKeyPool)
                {
                    UpdateSilverKeyPool(response.goods_list);
                }
                else if (response.random_type == (int)KeyRandomType.rSilverKey || response.random_type == (int)KeyRandomType.rSilverKeyBatch)
                {
                    UpdateSilverKeyPool(response.next_goods_list);
                }

                // Listeners get goods_list for every successful type, and an empty list on
                // failure.
                zooGame.Instance.EventManager.RandomKeyComplete.Fire(response.goods_list);
            }
            else
            {
                zooGame.Instance.EventManager.RandomKeyComplete.Fire(new List<int>());
            }
        }

        /// <summary>
        /// Keeps the stored pool unless the list passes ZooUtils.IsListEmpty and has exactly 16
        /// entries; a 15-entry list is ignored.
        /// </summary>
        private void UpdateCopperKeyPool(List<int> keyList)
        {
            if (ZooUtils.IsListEmpty(keyList) || keyList.Count != 16)
            {
                return;
            }

            zooGame.Instance.CurrentPlayer.CopperKeyPool = keyList;
        }

        private void UpdateGoldKeyPool(List<int> keyList)
        {
            if (ZooUtils.IsListEmpty(keyList) || keyList.Count != 16)
            {
                return;
            }

            zooGame.Instance.CurrentPlayer.GoldKeyPool = keyList;
        }

        private void UpdateSilverKeyPool(List<int> keyList)
        {
            if (ZooUtils.IsListEmpty(keyList) || keyList.Count != 16)
            {
                return;
            }

            zooGame.Instance.CurrentPlayer.SilverKeyPool = keyList;
        }

        public void ReqPetLevelUp(int petid, List<PetLevelUpChipInfo> petchipinfolist)
        {
            zooGame.Instance.ShowLoadingDialog();

            CSBody body = new CSBody();
            CSPetLevelUpReq request = new CSPetLevelUpReq();
            request.pet_id = petid;
            // Each chip entry is copied into the request; a null petchipinfolist throws here,
            // after the loading dialog is already shown.
            foreach (PetLevelUpChipInfo info in petchipinfolist)
            {
                request.chip_list.Add(info);
            }
            body.pet_level_up_req = request;
            
            SendData(cspb.Command.kPetLevelUpReq, body);
        }

        /// <summary>
        /// Closes the loading dialog and fires PetUpgradeComplete with true only when ret is 0.
        /// </summary>
        private void PetLevelUpRes(CSBody body)
        {
            zooGame.Instance.CloseLoadingDialog();
            CSPetLevelUpRes response = body.pet_level_up_res;
            if (response.ret == 0)
            {
                zooGame.Instance.EventManager.PetUpgradeComplete.Fire(true);
            }
            else
            {
                zooGame.Instance.EventManager.PetUpgradeComplete.Fire(false);
            }
        }

        /// <summary>
        /// With free set, the request names the RANDOMITEM tool as the item to use; otherwise
        /// use_random_item_id keeps its default.
        /// </summary>
        public void ReqRandomItem(bool free = false)
        {
            CSBody body = new CSBody();
            CSRandomItemReq request = new CSRandomItemReq();
            if (free)
            {
                request.use_random_item_id = (int)ChessToolType.RANDOMITEM;
            }

            body.random_item_req = request;

            SendData(cspb.Command.kRandomItemReq, body);
        }

        private void RandomItemRes(CSBody body)
        {
            zooGame.Instance.CloseLoadingDialog();
            CSRandomItemRes response = body.random_item_res;
            // Listeners receive item_index on success but the nonzero ret on failure through the
            // same event, and only a successful index is stored on the player.
            if (response.ret == 0)
            {
                zooGame.Instance.EventManager.RandomToolComplete.Fire(response.item_index);
                zooGame.Instance.CurrentPlayer.SetRandItem(response.item_index);
            }
            else
            {
                zooGame.Instance.EventManager.RandomToolComplete.Fire(response.ret);
            }
        }

        /// <summary>
        /// The flag is passed through unchanged; RegisterCallBack sends 0.
        /// </summary>
        public void ReqDailyLogin(int flag)
        {
            CSBody body = new CSBody();
            CSSignInReq request = new CSSignInReq();
            request.flag = flag;

            body.sign_in_req = request;

            SendData(cspb.Command.kSignInReq, body);
        }

        private void DailyLoginNtf(CSBody body)
        {
            CSSignInNtf response = body.sign_in_ntf;
            // Stores current day, sign-in day, consume and free time on the player's daily login
            // data.
            zooGame.Instance.CurrentPlayer.dailylogin.SetDailyInfo(response.cur_day,response.signin_day,response.consume,response.free_time);
            m_DailyLoginNtfCount++;
        }

        private void DailyLoginRes(CSBody body)
        {
            CSSignInRes response = body.sign_in_res;
            // Fires DailyLoginComplete with the free value on success; a failed reply fires
            // nothing.
            if (response.ret == 0)
            {
                zooGame.Instance.EventManager.DailyLoginComplete.Fire(response.free);
            }
        }

        public void ReqPetStarUp(int petid)
        {
            // The loading dialog is closed by PetStarUpRes or by ErrorCallBack on timeout.
            zooGame.Instance.ShowLoadingDialog();
            CSBody body = new CSBody();
            CSPetStarUpReq request = new CSPetStarUpReq();
            request.pet_id = petid;
            body.pet_star_up_req = request;
            SendData(cspb.Command.kPetStarUpReq, body);
        }

        private void PetStarUpRes(CSBody body)
        {
            // Fires PetUpgradeStarComplete with true only when ret is 0.
            zooGame.Instance.CloseLoadingDialog();
            CSPetStarUpRes response = body.pet_star_up_res;
            if (response.ret == 0)
            {
                zooGame.Instance.EventManager.PetUpgradeStarComplete.Fire(true);
            }
            else
            {
                zooGame.Instance.EventManager.PetUpgradeStarComplete.Fire(false);
            }
        }

        public void ReqReportPet(int petid)
        {
            CSBody body = new CSBody();
            CSReportPetReq request = new CSReportPetReq();
            request.pet_id = petid;
            body.report_pet_req = request;
            SendData(cspb.Command.kReportPetReq, body);
        }

        private void ReportPetRes(CSBody body)
        {
            CSReportPetRes response = body.report_pet_res;
        }


        public void ReqServerTime()
        {
            CSBody body = new CSBody();
            CSServerTimeReq request = new CSServerTimeReq();
            body.server_time_req = request;
            SendData(cspb.Command.kServerTimeReq, body);
        }

        private void ServerTimeRes(CSBody body)
        {
            CSServerTimeRes response = body.server_time_res;
            if (response.ret == 0)
            {
                // On success stores the server's time on zooGame; a failed reply leaves the
                // previous value.
                zooGame.Instance.ServerTime = response.server_time;
            }
        }
    }
}
