/*
 * Records shop-floor events, request logs, weighing records, station passes and weighing curves by
 * calling one named SQL Server stored procedure per method. Most calls go through SqlOperation.
 * The request/response log goes through SQLCommon with MesWorkForm.ConnectionString instead. Event
 * and status methods return nothing; query and insert methods read only the first row of the
 * returned table and mostly treat a "result" column equal to "1" as success, reporting anything
 * else as -1, 0 or false. IDs link the calls: SaveLog_Request yields an AID that SaveLog_Response
 * updates, and Curve_StartSegment yields a segment ID that Curve_WritePoints and Curve_EndSegment
 * both take.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using DC_A95;
using DataLinkMesWork;
using IxraDex;
using System.Data;

namespace IxraDex
{
    /// <summary>
    /// Holds no state: every member is static and each call builds its own parameter array, so
    /// calls share nothing here beyond the procedure helpers.
    /// </summary>
    public class B_DB_Opera
    {
        public static void Event_WorkStart(string opName, int tagTypeCodeID, string partType, string tagID)
        {
            // The time is stamped from the local clock when the method runs, not supplied by the
            // caller. It is sent as a string with millisecond precision rather than a DateTime, so
            // the procedure receives text in this fixed pattern.
            string changeTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
            string cmdText = "Event_WorkStart";
            SqlParameter[] spar = new SqlParameter[] {
                   new SqlParameter("@OpName", opName),
                   new SqlParameter("@TagTypeCodeID", tagTypeCodeID),
                   new SqlParameter("@PartType", partType),
                   new SqlParameter("@ChangeTime", changeTime),
                   new SqlParameter("@TagID", tagID)
               };
            // The helper's second output is discarded and the method returns nothing, so the
            // caller gets no result from the write.
            SqlOperation.ExecuteStoredProcedure(cmdText, spar, out var _);
        }
        //工作结束
        public static void Event_WorkEnd(string opName, int tagTypeCodeID, string partType, string barCode, int qualityMask, int outCount, int duration, string tagID)
        {
            // Stamped the same way as Event_WorkStart; the duration is passed in by the caller
            // rather than computed here from any start time.
            string changeTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
            string cmdText = "Event_WorkEnd";
            SqlParameter[] spar = new SqlParameter[] {
                   new SqlParameter("@OpName", opName),
                   new SqlParameter("@TagTypeCodeID", tagTypeCodeID),
                   new SqlParameter("@PartType",partType),
                   new SqlParameter("@BarCode", barCode),
                   new SqlParameter("@QualityMask", qualityMask),
                   new SqlParameter("@OutCount", outCount),
                   new SqlParameter("@Duration", duration),
                   new SqlParameter("@ChangeTime", changeTime),
                   new SqlParameter("@TagID", tagID)
               };
            SqlOperation.ExecuteStoredProcedure(cmdText, spar, out var _);
        }
        //信号记录
        public static void Event_Signal_Log(string opName, int tagTypeCodeID, string value, string tagID)
        {
            // The signal value is sent as text whatever the signal's real type, so the caller
            // decides its formatting.
            string changeTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
            string cmdText = "Event_Signal_Log";
            SqlParameter[] spar = new SqlParameter[] {
                   new SqlParameter("@OpName", opName),
                   new SqlParameter("@TagTypeCodeID", tagTypeCodeID),
                   new SqlParameter("@Value", value),
                   new SqlParameter("@ChangeTime", changeTime),
                   new SqlParameter("@TagID", tagID)
               };
            SqlOperation.ExecuteStoredProcedure(cmdText, spar, out var _);
        }
        //报警记录Start
        public static void Event_Alarm_Start(string opName, int tagTypeCodeID, string alarmText, string alarmLevel, string tagID)
        {
            string changeTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
            string cmdText = "Event_Alarm_Start";
            SqlParameter[] spar = new SqlParameter[] {
                   new SqlParameter("@OpName", opName),
                   new SqlParameter("@TagTypeCodeID", tagTypeCodeID),
                   new SqlParameter("@AlarmText",alarmText),
                   new SqlParameter("@AlarmLevel", alarmLevel),
                   new SqlParameter("@ChangeTime", changeTime),
                   new SqlParameter("@TagID", tagID)
               };
            // Alarm start and alarm end send the same six parameters; only the procedure name
            // differs.
            SqlOperation.ExecuteStoredProcedure(cmdText, spar, out var _);
        }
        //报警记录End
        public static void Event_Alarm_End(string opName, int tagTypeCodeID, string alarmText, string alarmLevel, string tagID)
        {
            string changeTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
            string cmdText = "Event_Alarm_End";
            SqlParameter[] spar = new SqlParameter[] {
                   new SqlParameter("@OpName", opName),
                   new SqlParameter("@TagTypeCodeID", tagTypeCodeID),
                   new SqlParameter("@AlarmText",alarmText),
                   new SqlParameter("@AlarmLevel", alarmLevel),
                   new SqlParameter("@ChangeTime", changeTime),
                   new SqlParameter("@TagID", tagID)
               };
            SqlOperation.ExecuteStoredProcedure(cmdText, spar, out var _);
        }
        //报警提示记录Start
        public static void Event_AlarmAndTip_Start(string opName, int tagTypeCodeID, string alarmText, string tagID, int Alarm1_Tip2)
        {
            string changeTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
            string cmdText = "Event_AlarmAndTip_Start";
            // Unlike Event_Alarm_Start, this sends no alarm level; the last argument is passed
            // through unchanged.
            SqlParameter[] spar = new SqlParameter[] {
                       new SqlParameter("@OpName", opName),
                       new SqlParameter("@TagTypeCodeID", tagTypeCodeID),
                       new SqlParameter("@AlarmText", alarmText),
                       new SqlParameter("@ChangeTime", changeTime),
                       new SqlParameter("@TagID", tagID),
                       new SqlParameter("@Alarm1_Tip2",Alarm1_Tip2)
               };
            SqlOperation.ExecuteStoredProcedure(cmdText, spar, out var _);
        }
        //设备状态变化
        public static void MES_StatusChange(string opName, int StatusCode,string TriggerTime)
        {
            // Unlike the Event_ methods, no clock stamp is added: TriggerTime comes from the
            // caller and is sent as given. The first parameter is named @opName here, not @OpName.
            string cmdText = "设备管理_状态变化新增";
            SqlParameter[] spar = new SqlParameter[] {
                   new SqlParameter("@opName", opName),
                   new SqlParameter("@StatusCode", StatusCode),
                   new SqlParameter("@TriggerTime", TriggerTime)
               };
            SqlOperation.ExecuteStoredProcedure(cmdText, spar, out var _);
        }
        //查询报警数据
        public static void Query_AlarmData(string opName, out int count,out string text)
        {
            // These defaults are what the caller receives when the procedure returns no rows:
            // count 0 and empty text.
            count = 0;
            text = "";
            string cmdText = "Query_AlarmData";
            SqlParameter[] spar = new SqlParameter[] {
                   new SqlParameter("@OpName", opName)
               };
            SqlOperation.ExecuteStoredProcedure(cmdText, spar, out var tab, out var _);
            if(tab.Rows.Count>0)
            {
                // Only the first row is read. COUNT goes through ToString and then
                // Convert.ToInt32, so a stored 3 and a stored "3" both give 3.
                count =Convert.ToInt32( tab.Rows[0]["COUNT"].ToString());
                text= tab.Rows[0]["TEXT"].ToString();
            }
        }
        //记录机器使用时间
        public static void Event_DeviceStatus_UseTime(string opName, string Onhours,string Workhours,string DeviceStatus)
        {
            string changeTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
            string cmdText = "Event_DeviceStatus_UseTime";
            // Onhours and Workhours are sent as strings exactly as the caller formatted them.
            SqlParameter[] spar = new SqlParameter[] {
                   new SqlParameter("@OpName", opName),
                   new SqlParameter("@Onhours", Onhours),
                   new SqlParameter("@Workhours", Workhours),
                   new SqlParameter("@DeviceStatus", DeviceStatus),
                   new SqlParameter("@ChangeTime", changeTime)
               };
            SqlOperation.ExecuteStoredProcedure(cmdText, spar, out var _);
        }
        //记录机器状态
        public static void Event_DeviceStatus_Change(string opName,string DeviceStatus)
        {
            string changeTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
            string cmdText = "Event_DeviceStatus_Change";
            SqlParameter[] spar = new SqlParameter[] {
                   new SqlParameter("@OpName", opName),
                   new SqlParameter("@DeviceStatus", DeviceStatus),
                   new SqlParameter("@ChangeTime", changeTime)
               };
            SqlOperation.ExecuteStoredProcedure(cmdText, spar, out var _);
        }

        #region ==================== 接收请求日志 ====================
        /// <summary>
        /// 保存接收请求日志
        /// </summary>
        public static void SaveLog_Request(string StationName, Log_Type LogType, string ReqCode,
            Log_FromAndTo ReqFrom, Log_FromAndTo ReqTo, string ReqStr, out long AID, string ReqStrSafe = "")
        {
            // The AID stays -1 if the procedure returns no row.
            AID = -1;

            string Time2_ReqTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
            // 清理请求内容中的乱码字符
            ReqStr = PLC_R.GetString_CleanGarbled(ReqStr);

            // @请求CMD is always sent empty, and ReqStrSafe is empty when the caller omits it. The
            // enum arguments are stored by their names through ToString.
            SqlParameter[] spar = new SqlParameter[] {
                new SqlParameter("@工位号", StationName),
                new SqlParameter("@日志类型", LogType.ToString()),
                new SqlParameter("@TaskID", ReqCode),
                new SqlParameter("@请求CMD", ""),
                new SqlParameter("@请求FROM", ReqFrom.ToString()),
                new SqlParameter("@请求TO", ReqTo.ToString()),
                new SqlParameter("@请求时间", Time2_ReqTime),
                new SqlParameter("@请求内容", ReqStr),
                new SqlParameter("@请求内容安全", ReqStrSafe)
            };
           
            // Unlike most methods here, this goes through SQLCommon with
            // MesWorkForm.ConnectionString and passes the parameter array by ref.
            SQLCommon.ExecuteStoredProcedure("Event_Log_Request", MesWorkForm.ConnectionString, ref spar, out DataTable tab, out _);
            // The first row's AID identifies the new log entry; SaveLog_Response takes it to
            // attach the response to the same entry.
            if (tab.Rows.Count > 0)
            { AID = Convert.ToInt64(tab.Rows[0]["AID"]); }

        }
        #endregion

        #region ==================== 保存响应日志 ====================
        /// <summary>
        /// 接口响应结束，保存响应日志，更新数据库
        /// </summary>
        public static void SaveLog_Response(string result,long AID)
        {
            // Any exception during the update is caught and discarded, so saving a response never
            // throws to the caller.
            try
            { 
                string Time2_ResTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                // The result string is serialized to JSON, so it is stored as a quoted, escaped
                // literal: abc is stored as "abc", and an embedded quote becomes \".
                SqlParameter[] spar = new SqlParameter[] {
                    new SqlParameter("@AID",AID),
                    new SqlParameter("@响应时间", Time2_ResTime),
                    new SqlParameter("@响应内容", Newtonsoft.Json.JsonConvert.SerializeObject(result))
                };

                SQLCommon.ExecuteStoredProcedure("Event_Log_Respond", MesWorkForm.ConnectionString, ref spar, out _);

            }
            catch (Exception)
            {

            }

        }
        #endregion
        // ==================== 称重记录 ====================
        #region ==================== 工件参数查询 ====================
        public static bool QueryWorkpieceByModel(string modelNo,
            out decimal addOilQty, out decimal extractOilQty,out decimal density,out decimal residualOilUpperLimit, out decimal residualOilLowerLimit)
        {
            // Every output starts at 0, so each one is defined when the lookup fails.
            addOilQty = 0; extractOilQty = 0;density = 0; residualOilUpperLimit = 0;residualOilLowerLimit = 0;

            SqlParameter[] spar = new SqlParameter[] {
                    new SqlParameter("@机型号",modelNo)
            };

            SqlOperation.ExecuteStoredProcedure("称重_查询工件参数", spar, out var tab, out var _);
            // Success needs a table, at least one row and a result column equal to "1". Anything
            // else returns false with every output left at 0.
            if (tab != null && tab.Rows.Count > 0 && tab.Rows[0]["result"].ToString() == "1")
            {
                var r = tab.Rows[0];
                // Each column is parsed on its own. A NULL column gives an empty string, fails
                // TryParse and leaves that output at 0, yet the method still returns true.
                decimal.TryParse(r["加油量"]?.ToString(), out  addOilQty);
                decimal.TryParse(r["抽油量"]?.ToString(), out extractOilQty);
                decimal.TryParse(r["密度"]?.ToString(), out density);
                decimal.TryParse(r["残油量上限"]?.ToString(), out  residualOilUpperLimit);
                decimal.TryParse(r["残油量下限"]?.ToString(), out  residualOilLowerLimit);
                return true;
            }
            return false;
        }
        #endregion

        #region ==================== 称重记录_增加 ====================
        /// <summary>
        /// Returns the new record's ID, or -1 when the procedure does not answer with result "1".
        /// </summary>
        public static long InsertWeighingRecord(string stationNo, string weighType, string engineNo,
            string modelNo, string orderNo, string palletNo, decimal inWeight, decimal outWeight,
            decimal addOilQty, decimal extractOilQty, decimal density,decimal residualOilUpperLimit,decimal residualOilLowerLimit,
            decimal oilRelease, decimal residualOil, int qualityFlag, decimal waterContent,
            string dataSource, string worker, int isComplete)
        {
            SqlParameter[] spar = new SqlParameter[] {
                new SqlParameter("@工位号", stationNo),
                new SqlParameter("@称重类型", weighType),
                new SqlParameter("@发动机号", engineNo),
                new SqlParameter("@机型号", modelNo),
                new SqlParameter("@工单号", orderNo),
                new SqlParameter("@托盘号", palletNo),
                new SqlParameter("@进站重量", inWeight),
                new SqlParameter("@离站重量", outWeight),
                new SqlParameter("@加油量", addOilQty),
                new SqlParameter("@抽油量", extractOilQty),
                new SqlParameter("@密度", density),
                new SqlParameter("@残油量上限", residualOilUpperLimit),
                new SqlParameter("@残油量下限", residualOilLowerLimit),
                new SqlParameter("@放油量", oilRelease),
                new SqlParameter("@残油量", residualOil),
                new SqlParameter("@合格标志", qualityFlag),
                new SqlParameter("@水含量", waterContent),
                new SqlParameter("@数据来源", dataSource),
                new SqlParameter("@操作者", worker),
                new SqlParameter("@是否完成", isComplete)
            };

            // On success, the ID from the first row is the value later passed to Curve_EndSegment
            // or other record updates.
            SqlOperation.ExecuteStoredProcedure("称重记录_增加", spar, out var tab, out var _);
            if (tab != null && tab.Rows.Count > 0 && tab.Rows[0]["result"].ToString() == "1")
                return Convert.ToInt64(tab.Rows[0]["ID"]);
            return -1;
        }
        #endregion

        #region ==================== 称重记录_查询放油前 ====================
        /// <summary>
        /// Looks up by engine number alone, whereas QueryLatestRecord also filters by station.
        /// </summary>
        public static bool QueryWeighingBeforeOil(string engineNo,
            out long recordId, out decimal preWeight,
            out decimal addOilQty, out decimal extractOilQty,out decimal density)
        {
            recordId = 0; preWeight = 0; addOilQty = 0; extractOilQty = 0;density = 0;

            SqlParameter[] spar = new SqlParameter[] {
                new SqlParameter("@发动机号", engineNo)
            };

            SqlOperation.ExecuteStoredProcedure("称重记录_查询放油前", spar, out var tab, out var _);
            if (tab != null && tab.Rows.Count > 0 && tab.Rows[0]["result"].ToString() == "1")
            {
                var r = tab.Rows[0];
                // ID uses Convert.ToInt64 rather than TryParse, so a non-numeric ID is not quietly
                // turned into 0 the way the weight columns are.
                recordId = Convert.ToInt64(r["ID"]);
                decimal.TryParse(r["进站重量"]?.ToString(), out preWeight);
                decimal.TryParse(r["加油量"]?.ToString(), out addOilQty);
                decimal.TryParse(r["抽油量"]?.ToString(), out extractOilQty);
                decimal.TryParse(r["密度"]?.ToString(), out density);
                return true;
            }
            return false;
        }
        #endregion

        #region ==================== 称重记录_查询最新 ====================
        /// <summary>
        /// 查询指定工位+发动机的最新称重记录（不分放油前后）
        /// </summary>
        public static bool QueryLatestRecord(string stationNo, string engineNo,
            out long recordId, out decimal preWeight,
            out decimal addOilQty, out decimal extractOilQty, out decimal density)
        {
            // Same defaults and parsing rules as QueryWeighingBeforeOil; only the procedure and
            // the added station filter differ.
            recordId = 0; preWeight = 0; addOilQty = 0; extractOilQty = 0; density = 0;

            SqlParameter[] spar = new SqlParameter[] {
                new SqlParameter("@工位号", stationNo),
                new SqlParameter("@发动机号", engineNo)
            };

            SqlOperation.ExecuteStoredProcedure("称重记录_查询最新", spar, out var tab, out var _);
            if (tab != null && tab.Rows.Count > 0 && tab.Rows[0]["result"].ToString() == "1")
            {
                var r = tab.Rows[0];
                recordId = Convert.ToInt64(r["ID"]);
                decimal.TryParse(r["进站重量"]?.ToString(), out preWeight);
                decimal.TryParse(r["加油量"]?.ToString(), out addOilQty);
                decimal.TryParse(r["抽油量"]?.ToString(), out extractOilQty);
                decimal.TryParse(r["密度"]?.ToString(), out density);
                return true;
            }
            return false;
        }
        #endregion

        #region ==================== 称重记录_完成更新 ====================
        public static bool UpdateWeighingComplete(long recordId, string weighType, string stationNo,
            decimal weight, decimal oilRelease, decimal residualOil, decimal waterContent,
            out int qualityFlag, out string msg)
        {
            // qualityFlag starts at 2 and stays 2 whenever the procedure returns no row.
            qualityFlag = 2; msg = "";

            SqlParameter[] spar = new SqlParameter[] {
                new SqlParameter("@ID", recordId),
                new SqlParameter("@称重类型", weighType),
                new SqlParameter("@工位号", stationNo),
                new SqlParameter("@称重重量", weight),
                new SqlParameter("@放油量", oilRelease),
                new SqlParameter("@残油量", residualOil),
                new SqlParameter("@水含量", waterContent)
            };

            SqlOperation.ExecuteStoredProcedure("称重记录_完成更新", spar, out var tab, out var errMsg);
            if (tab == null || tab.Rows.Count == 0)
            {
                // The helper's error text is used when it has any; otherwise a fixed message
                // reports that no result came back.
                msg = string.IsNullOrEmpty(errMsg) ? "称重记录完成更新未返回结果" : errMsg;
                return false;
            }
            // Here result is not compared with "1": its integer value is the quality flag itself.
            // The method returns true for any value, so callers read qualityFlag and msg for the
            // outcome. For example, a row with result 2 returns true with qualityFlag 2.
            qualityFlag = Convert.ToInt32(tab.Rows[0]["result"]);
            msg = tab.Rows[0]["msg"].ToString();
            return true;
        }
        #endregion

        #region ==================== 过站记录_新增 ====================
        public static long InsertStationRecord(string engineNo, string modelNo,
            string orderNo, string palletNo, string stationNo, string stationName,
            decimal addOilQty, decimal extractOilQty, decimal density, string worker)
        {
            // The density goes out as @油密度, while the weighing procedures receive it as @密度.
            SqlParameter[] spar = new SqlParameter[] {
                new SqlParameter("@发动机号", engineNo),
                new SqlParameter("@机型号", modelNo),
                new SqlParameter("@工单号", orderNo),
                new SqlParameter("@托盘号", palletNo),
                new SqlParameter("@工位号", stationNo),
                new SqlParameter("@工位名称", stationName),
                new SqlParameter("@加油量", addOilQty),
                new SqlParameter("@抽油量", extractOilQty),
                new SqlParameter("@油密度", density),
                new SqlParameter("@操作者", worker)
            };

            SqlOperation.ExecuteStoredProcedure("过站记录_新增", spar, out var tab, out var _);
            if (tab != null && tab.Rows.Count > 0 && tab.Rows[0]["result"].ToString() == "1")
                return Convert.ToInt64(tab.Rows[0]["ID"]);
            // -1 means the procedure did not answer with result "1" or returned no row.
            return -1;
        }
        #endregion

        #region ==================== 过站记录_完成 ====================
        public static bool UpdateStationComplete(string engineNo, string stationNo, decimal weight)
        {
            SqlParameter[] spar = new SqlParameter[] {
                new SqlParameter("@发动机号", engineNo),
                new SqlParameter("@工位号", stationNo),
                new SqlParameter("@称重重量", weight)
            };

            SqlOperation.ExecuteStoredProcedure("过站记录_完成", spar, out var tab, out var _);
            // True only when the first row's result is "1"; a missing table or an empty table
            // gives false.
            return tab != null && tab.Rows.Count > 0 && tab.Rows[0]["result"].ToString() == "1";
        }
        #endregion

        #region ==================== 称重曲线_开始段 ====================
        /// <summary>
        /// 开始一段采样，返回段 ID（long）
        /// </summary>
        public static long Curve_StartSegment(string opName, string engineNo, string modelNo)
        {
            SqlParameter[] spar = new SqlParameter[] {
                new SqlParameter("@工位号", opName),
                new SqlParameter("@发动机号", engineNo),
                new SqlParameter("@机型号", (object)modelNo ?? DBNull.Value)
            };

            SqlOperation.ExecuteStoredProcedure("称重曲线_开始段", spar, out var tab, out var _);
            if (tab != null && tab.Rows.Count > 0 && tab.Rows[0]["result"].ToString() == "1")
            {
                return Convert.ToInt64(tab.Rows[0]["ID"]);
            }
            // -1 means no segment was opened; passing it on to Curve_WritePoints or
            // Curve_EndSegment would refer to no real segment.
            return -1;
        }
        #endregion

        #region ==================== 称重曲线_批量写入采样点 ====================
        /// <summary>
        /// 批量写入采样点（传 JSON 数组）
        /// </summary>
        public static int Curve_WritePoints(long segmentId, List<CurveSamplePoint> points)
        {
            // A null or empty list returns 0 without reaching the database, the same value a
            // failed write returns.
            if (points == null || points.Count == 0) return 0;

            // 构建 JSON 数组
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(points.Select(p => new
            {
                seqNo = p.SeqNo,
                sampleTime = p.SampleTime.ToString("yyyy-MM-ddTHH:mm:ss.fff"),
                weight = p.Weight
            }));

            // All points go in one procedure call as a single JSON array with lowercase keys, such
            // as [{"seqNo":1,"sampleTime":"…T…","weight":12.5}, …]. sampleTime is local time to
            // milliseconds with no offset.
            SqlParameter[] spar = new SqlParameter[] {
                new SqlParameter("@段ID", segmentId),
                new SqlParameter("@采样数据", json)
            };

            SqlOperation.ExecuteStoredProcedure("称重曲线_批量写入", spar, out var tab, out var _);
            if (tab != null && tab.Rows.Count > 0 && tab.Rows[0]["result"].ToString() == "1")
            {
                // The count comes from the procedure's reply, not from points.Count, so it reports
                // how many points the procedure says it stored.
                return Convert.ToInt32(tab.Rows[0]["count"]);
            }
            return 0;
        }
        #endregion

        #region ==================== 称重曲线_结束段 ====================
        /// <summary>
        /// 结束采样段（存储过程内部：1.计算统计值 2.异常判定 3.更新段记录）
        /// </summary>
        public static bool Curve_EndSegment(long segmentId, long weighingRecordId)
        {
            SqlParameter[] spar = new SqlParameter[] {
                new SqlParameter("@段ID", segmentId),
                new SqlParameter("@称重记录ID", weighingRecordId > 0 ? (object)weighingRecordId : DBNull.Value)
            };

            SqlOperation.ExecuteStoredProcedure("称重曲线_结束段", spar, out var tab, out var _);
            return tab != null && tab.Rows.Count > 0 && tab.Rows[0]["result"].ToString() == "1";
        }
        #endregion
    }

    /// <summary>
    /// 曲线采样点（带时间戳）
    /// </summary>
    public class CurveSamplePoint
    {
        /// <summary>
        /// Copied as seqNo into the JSON exactly as set, with no check here for gaps or repeats.
        /// </summary>
        public int SeqNo;
        /// <summary>
        /// Written to milliseconds with no time zone, so the stored value is in the writer's local
        /// time.
        /// </summary>
        public DateTime SampleTime;
        /// <summary>
        /// Serialized as a decimal, so the JSON keeps the caller's precision.
        /// </summary>
        public decimal Weight;
    }
}
