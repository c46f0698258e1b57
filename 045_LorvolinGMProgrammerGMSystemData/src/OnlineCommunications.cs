/*
 * Exchanges tagged service requests with the device of the primary project's active application
 * and turns the replies into status-monitor and error-history records. CanConnectDevice finds the
 * device, stores its online interface in the static onlineDevice3 and opens a shared connection
 * keyed by connectObject. SendCommand and GetDeviceDatetimeCommand use that field, so
 * CanConnectDevice has to run first; EndAsync releases the connection. SendCommand leaves the
 * reply data in CommandInfo.Bytes, and the Analyse methods split it into records, render 32-digit
 * hex codes and look them up in Helper.ErrorFileObjects, falling back to flag bits when nothing
 * matches.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;

using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.Core.Components;

using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMCommon.Properties;

namespace Lorvolin.GMProgrammer.GMSystemData
{
	/// <summary>
	/// 通信関連
	/// </summary>
	public static class OnlineCommunications
	{
		#region 通信定数
		/// <summary>
		/// ベンダーID
		/// </summary>
		public static readonly long VENDORID = 0x000016A9;

		/// <summary>
		/// サービスグループ
		/// </summary>
		public static readonly long SERVICEGROUP = 0x00000100;

		/// <summary>
		/// サービスグループ返送
		/// </summary>
		public static readonly long SERVICEGROUPREPLY = 0x00000180;

		/// <summary>
		/// 通常タグ
		/// </summary>
		public static readonly int TAGREPLY = 0x00000001;

		/// <summary>
		/// エラーコード格納タグ
		/// </summary>
		public static readonly int TAGERRORNUM = 0x00000002;

		/// <summary>
		/// PLCデータ格納用タグ
		/// </summary>
		public static readonly int TAGDATA = 0x00000003;

		/// <summary>
		/// 処理正常終了
		/// </summary>
		public static readonly int RESULTOK = 0x00000000;

		/// <summary>
		/// システム情報取得用コマンド コード
		/// </summary>
		public static readonly int COMMANDMONITOR = 0x00000003;

		/// <summary>
		/// エラー履歴要求用コマンド スタートコード
		/// </summary>
		public static readonly int COMMANDHISTORY = 0x00000001;

		/// <summary>
		/// エラー履歴データタグ
		/// </summary>
		public static readonly int TAGHISTORY = 0x00000001;

		/// <summary>
		/// エラー履歴クリア要求コマンド コード
		/// </summary>
		public static readonly int COMMANDHISTORYCLEAR = 0x00000002;

		/// <summary>
		/// エラー履歴クリア要求タグ
		/// </summary>
		public static readonly int TAGHISTORYCLEAR = 0x00000001;

		/// <summary>
		/// エラー系サービスグループ
		/// </summary>
		public static readonly long ERRSERVICEGROUP = 0x00000103;

		/// <summary>
		/// エラー系サービスグループ返送
		/// </summary>
		public static readonly long ERRSERVICEGROUPREPLY = 0x00000183;

		/// <summary>
		/// RTC-SRAM情報クリア要求コマンド スタートコード
		/// </summary>
		public static readonly int COMMANDRTEXRESET = 0x00000001;

		/// <summary>
		/// RTC-SRAM情報クリア要求タグ
		/// </summary>
		public static readonly int TAGRTEXRESET = 0x00000001;

		/// <summary>
		/// 現在発生中のエラークリアコマンド
		/// </summary>
		public static readonly int COMMANDERRCLEAR = 0x00000001;

		/// <summary>
		/// 現在発生中のエラークリアコマンド タグ
		/// </summary>
		public static readonly int TAGERRCLEAR = 0x00000001;

		/// <summary>
		/// 時刻取得リクエストコマンド
		/// </summary>
		public static readonly int COMMANDDATETIME = 0x00000002;

		/// <summary>
		/// 時刻取得リクエストコマンドタグ
		/// </summary>
		public static readonly int TAGDATATIME = 0x00000001;

		/// <summary>
		/// 時刻取得サービスグループ
		/// </summary>
		public static readonly long DATETIMESERVICEGROUP = 0x00000101;

		/// <summary>
		/// 時刻取得サービスグループリプライ
		/// </summary>
		public static readonly long DATETIMESERVICEGROUPREPLY = 0x00000181;

		/// <summary>
		/// 共有接続の識別用オブジェクト
		/// </summary>
		private static object connectObject = new object();
		#endregion

		/// <summary>
		/// オンラインデバイス
		/// </summary>
		private static IOnlineDevice3 onlineDevice3;

		#region 接続
		/// <summary>
		/// 接続を確立する
		/// </summary>
		internal static bool CanConnectDevice()
		{
			// The active application's object must exist before its device can be searched for.
			int projectHandle = _3S.ElreVia.Core.SystemInstances.Engine.Projects.PrimaryProject.Handle;
			Guid activeApplication = _3S.ElreVia.Core.SystemInstances.Engine.Projects.PrimaryProject.ActiveApplication;
			if ( !_3S.ElreVia.Core.SystemInstances.ObjectMgr.ExistsObject(projectHandle, activeApplication) )
			{
				return false;
			}

			// アプリケーションの最上位(デバイス)オブジェクトを取得
			IMetaObjectStub metaObjectStub = _3S.ElreVia.Core.SystemInstances.ObjectMgr.GetMetaObjectStub(projectHandle, activeApplication);
			// Follows ParentObjectGuid until Guid.Empty, so the stub ends at the root of the
			// application's object tree, which is read as the device.
			while ( metaObjectStub.ParentObjectGuid != Guid.Empty )
			{
				metaObjectStub = _3S.ElreVia.Core.SystemInstances.ObjectMgr.GetMetaObjectStub(projectHandle, metaObjectStub.ParentObjectGuid);
			}
			IMetaObject metaObject = _3S.ElreVia.Core.SystemInstances.ObjectMgr.GetObjectToRead(projectHandle, metaObjectStub.ObjectGuid);
			if ( metaObject == null )
			{
				return false;
			}

			IDeviceObject4 deviceObject = metaObject.Object as IDeviceObject4;
			// Returns before onlineDevice3 is touched when the root is not an IDeviceObject4 or
			// runs in simulation mode.
			if ( deviceObject == null || deviceObject.SimulationMode )
			{
				// シミュレーションモードでは接続しない
				return false;
			}

			// The static field is overwritten on every call that gets this far, even when the cast
			// yields null.
			onlineDevice3 = _3S.ElreVia.Core.SystemInstances.OnlineMgr.GetOnlineDevice(metaObjectStub.ObjectGuid) as IOnlineDevice3;
			if ( onlineDevice3 == null )
			{
				return false;
			}

			try
			{
				// An existing connection is reused and still counts as success; the same
				// connectObject is later given to SharedDisconnect.
				if ( !onlineDevice3.IsConnected )
				{
					onlineDevice3.SharedConnect(connectObject);
				}
				return true;
			}
			catch ( Exception ex )
			{
				// The error text goes to the message service, and any connection left open is
				// released before returning false.
				_3S.ElreVia.Core.SystemInstances.Engine.MessageService.Error(ex.Message);
				if ( onlineDevice3.IsConnected )
				{
					onlineDevice3.SharedDisconnect(connectObject);
				}
				return false;
			}
		}

		/// <summary>
		/// 切断する
		/// </summary>
		internal static void EndAsync()
		{
			// Does nothing when no device was found or it is already disconnected.
			if ( onlineDevice3 != null && onlineDevice3.IsConnected )
			{
				onlineDevice3.SharedDisconnect(connectObject);
			}
		}

		#endregion

		#region コマンド発行
		/// <summary>
		/// 要求コマンドの発行を行う
		/// </summary>
		/// <param name="commandInfo">コマンド情報</param>
		internal static CommandInfo SendCommand(CommandInfo commandInfo)
		{
			// Resets the flag so a reused CommandInfo cannot report an earlier success; ErrMessage
			// and ErrorNum are not reset. When the device is not connected, this is the only
			// change made.
			commandInfo.Success = false;
			if ( onlineDevice3.IsConnected )
			{
				// The service id puts the vendor above the group: with VENDORID and SERVICEGROUP,
				// (0x16A9 << 16) + 0x100 = 0x16A90100.
				try
				{
					//オンラインデバイスインタフェースのサービス要求を作成します
					ITaggedServiceWriter sWriter = onlineDevice3.CreateService((commandInfo.VendorId << 16) + commandInfo.ServiceGroup, commandInfo.CommandCode);

					// A payload is sent only when Bytes holds data, always under tag id 1 with
					// Align40.
					if ( commandInfo.Bytes != null && commandInfo.Bytes.Length != 0 )
					{
						//データタグに指定バイトを格納しオンラインデバイスに送信します。
						sWriter.AddDataTag(OnlineCommunications.TAGERRCLEAR, ContentAlignment.Align40).Write(commandInfo.Bytes);
					}


					IServiceReader requestResult = onlineDevice3.ExecuteService(sWriter);

					//リクエスト結果を確認
					if ( requestResult != null )
					{
						// A reply is used only when its group equals ServiceGroupReply and its
						// command echoes CommandCode; any other reply leaves Success false.
						if ( requestResult.Header.CommandGroup == commandInfo.ServiceGroupReply )
						{
							if ( requestResult.Header.Command == commandInfo.CommandCode )
							{
								//結果取得
								foreach ( IServiceTagReader tag in requestResult )
								{
									// 通常タグ
									if ( tag.TagId == OnlineCommunications.TAGREPLY )
									{
										// A status of 0 marks success; any other value marks
										// failure and stops the loop, so later error-number or
										// data tags are not read.
										int resultValue = tag.ReadInt();
										// 処理正常終了
										if ( resultValue == OnlineCommunications.RESULTOK )
										{
											commandInfo.Success = true;
										}
										else
										{
											commandInfo.Success = false;
											break;
										}
									}
									// エラーコード格納タグ
									else if ( tag.TagId == OnlineCommunications.TAGERRORNUM )
									{
										commandInfo.ErrorNum = tag.ReadInt();
									}
									// PLCデータ格納用タグ
									else if ( tag.TagId == OnlineCommunications.TAGDATA )
									{
										// Replaces the request payload with the device data that
										// the Analyse methods decode.
										commandInfo.Bytes = tag.ReadBytes();
									}                                                                   // 追加 Start [TSV02296]
																										// タググローバルエラー
									else if ( tag.TagId == commandInfo.TAG_GLOBAL_ERROR )
									{
										// Tag 0xFF7F reports the command as unsupported; Success
										// keeps whatever an earlier status tag set.
										commandInfo.ErrMessage = Resources.NotSupported;
										break;
									}                                                                   // 追加 End [TSV02296]
								}
							}
						}
					}
				}
				catch ( System.Exception ex )
				{
					// Success keeps the value it had when the exception was thrown.
					commandInfo.ErrMessage = ex.Message;
				}
			}
			// The same instance is returned, updated in place.
			return commandInfo;
		}

		/// <summary>
		/// デバイスの時刻を取得
		/// </summary>
		/// <returns>デバイスの時刻</returns>
		internal static DateTime GetDeviceDatetimeCommand()
		{
			List<int> dataInfoList = new List<int>();
			if ( onlineDevice3.IsConnected )
			{
				try
				{
					//オンラインデバイスインタフェースのサービス要求を作成します
					ITaggedServiceWriter sWriter = onlineDevice3.CreateService((OnlineCommunications.VENDORID << 16) + OnlineCommunications.DATETIMESERVICEGROUP, OnlineCommunications.COMMANDDATETIME);

					//リクエスト結果を確認
					IServiceReader requestResult = onlineDevice3.ExecuteService(sWriter);

					// Each failure returns DateTime.Now: not connected, a mismatched header, a
					// nonzero status, no data tag, or any exception, including a null reply or
					// short data.
					if ( requestResult.Header.CommandGroup == OnlineCommunications.DATETIMESERVICEGROUPREPLY )
					{
						if ( requestResult.Header.Command == OnlineCommunications.COMMANDDATETIME )
						{
							//結果取得
							foreach ( IServiceTagReader tag in requestResult )
							{
								// 通常タグ
								if ( tag.TagId == OnlineCommunications.TAGDATATIME )
								{
									uint resultValue = tag.ReadUInt();
									// 処理正常終了
									if ( resultValue != (uint)OnlineCommunications.RESULTOK )
										return DateTime.Now;
								}
								else if ( tag.TagId == OnlineCommunications.COMMANDDATETIME )
								{
									// The data tag reuses id 2 and carries seven 32-bit words at
									// offsets 0 to 24; the first six are used as year, zero-based
									// month, day, hour, minute and second.
									byte[] ReturnData = tag.ReadBytes();

									for ( int x = 0; x < 28; x += 4 )
									{
										// 32bit値を格納
										byte[] temp = new byte[4];
										Array.Copy( ReturnData, x, temp, 0, 4 );
										// The GetBytes/ToUInt32 round trip keeps the value;
										// Convert.ToInt32 throws OverflowException above
										// int.MaxValue, which ends in DateTime.Now.
										Byte[] byteArryValue = BitConverter.GetBytes( BitConverter.ToUInt32( temp, 0 ) );
										int intValue = Convert.ToInt32( BitConverter.ToUInt32( byteArryValue, 0 ) );
										// 固定値
										if ( x == 20 )
										{
											// Offset 20 is the seconds word; 60 is clamped to 59
											// because DateTime rejects second 60.
											if ( intValue == 60 )
											{
												intValue = 59;
											}
										}
										dataInfoList.Add( intValue );
									}
									// The month word is incremented, so 0 becomes 1; Parse uses
									// the current culture, and a failure is caught below.
									DateTime datatime = DateTime.Parse( string.Format( "{0}-{1}-{2} {3}:{4}:{5}",
										dataInfoList[0], dataInfoList[1] + 1, dataInfoList[2], dataInfoList[3], dataInfoList[4], dataInfoList[5] ) );
									return datatime;
								}
							}
						}
					}
				}
				catch
				{
					return DateTime.Now;
				}
			}
			// Reached when not connected or when no tag with id 2 arrived.
			return DateTime.Now;
		}
		#endregion

		#region 要求データ解析
		/// <summary>
		/// 状態モニタの要求のデータ解析を行う
		/// </summary>
		/// <param name="commandInfo">コマンド情報</param>
		/// <returns>ステータス情報</returns>
		internal static StatusInfo AnalyseCode(CommandInfo commandInfo)
		{
			// Each 20-byte record is a 4-byte time followed by four 32-bit words. Each word prints
			// with X2 and is padded to 8 digits, so 0x1A gives 0000001A and a negative word gives
			// 8 two's-complement digits, building a 32-character code. Bytes must be non-null and
			// a multiple of 20 long, or BitConverter throws out of this method.
			string sFormat = "X2";                          // フォーマット指定
			StatusInfo statusInfo = new StatusInfo();

			// 状態モニタ情報の初期化
			statusInfo.PlcDateTime = commandInfo.PlcDateTime;
			statusInfo.ErrorName = string.Empty;
			// These defaults remain only if no record is selected, in which case ErrorCode stays
			// null.
			statusInfo.Explain = Resources.NoErrInfo;
			statusInfo.Operation = string.Empty;

			// コード内で一番小さいエラーを抽出する為の変数を作成
			long smallestCode = 0xFFFFFFFF;

			// 取得コードを変換
			for ( int i = 0; i < commandInfo.Bytes.Length; i += 20 )
			{
				int plctime = BitConverter.ToInt32( commandInfo.Bytes, i );
				StringBuilder errorCodeSB = new StringBuilder();
				// 4バイト目からの16バイトのデータをエラーコードとして取得する
				for ( int n = i + 4; n < i + 20; n += 4 )
				{
					errorCodeSB.Append( BitConverter.ToInt32( commandInfo.Bytes, n ).ToString( sFormat ).PadLeft( 8, '0' ) );
				}
				string strErrorCode = errorCodeSB.ToString();
				// Only the last word decides: a record is taken when it is nonzero and below every
				// earlier pick, so the result describes the smallest one. Starting at 0xFFFFFFFF
				// means a last word of FFFFFFFF is never taken.
				long target = Convert.ToInt64( "0x" + strErrorCode.Substring( strErrorCode.Length - 8 ), 16 );
				if ( target < smallestCode && target != 0 )
				{
					smallestCode = target;
					statusInfo.ErrorCode = strErrorCode.ToString();
				}
				else
				{
					continue;
				}

				//PLC時間を設定
				statusInfo.PlcDateTime = commandInfo.PlcDateTime;

				// Hex digits 21-23 become a three-character wildcard; code
				// 000000010000000212345678C1000005 gives pattern
				// 000000010000000212345[\w]{3}C1000005. The regex is unanchored, and the first
				// matching key in dictionary order wins.
				string resolveFrontErrCode = statusInfo.ErrorCode.Substring( 0, 21 );
				string resolveBackErrCode = statusInfo.ErrorCode.Substring( 24, 8 );
				string searchMark = resolveFrontErrCode + @"[\w]{3}" + resolveBackErrCode;
				bool isAgreeErrCode = false;
				string aggreedcode = string.Empty;
				Regex searchRegex = new Regex( searchMark );
				foreach ( string errCode in Helper.ErrorFileObjects.Keys )
				{
					if ( searchRegex.IsMatch( errCode ) )
					{
						isAgreeErrCode = true;
						aggreedcode = errCode;
						break;
					}
				}
				if ( isAgreeErrCode )
				{
					ErrorFileObject errorObject = Helper.ErrorFileObjects[aggreedcode];
					if ( GMCommonUtil.CheckDeviceVersion( new Version( 1, 4, 1, 0 ) ) )
					{
						statusInfo.ErrorNum = errorObject.ErrorNum2;
					}
					else
					{
						statusInfo.ErrorNum = errorObject.ErrorNum;
					}
					statusInfo.ErrorName = errorObject.ErrorName;
					statusInfo.Operation = errorObject.Operation;
					// Here Explain holds the raw code, while the history analysis uses the
					// localized ErrorContent.
					statusInfo.Explain = strErrorCode;
				}
				else
				{
					// Falls back on hex digit 20, the fifth digit of the third word. Digits 0-3
					// then test the top byte of the last word: all 0xC1 bits set gives
					// Resources.CodesysError with 0300, otherwise both 0x11 bits give a system
					// error. Digits 4-7 give a system error, and 8-F an unknown one; for example,
					// digit 5 gives 5 & 0xC = 4, then 5 & 8 = 0.
					int flg = Convert.ToInt32( statusInfo.ErrorCode.Substring( 20, 1 ), 16 );
					if ( ( flg & CODESYSERRORFLG ) == 0 )
					{
						// When neither byte test holds, ErrorName, ErrorNum and Explain keep their
						// initial values or those of an earlier selected record.
						int especialFlg = Convert.ToInt32( statusInfo.ErrorCode.Substring( 24, 2 ), 16 );
						if ( (  especialFlg & ESPECIALCODESYSERRORFLG ) == 193 )
						{
							statusInfo.ErrorName = Resources.CodesysError;
							statusInfo.ErrorNum = "0300";
							statusInfo.Explain = strErrorCode;
						}
						else if ( ( especialFlg & ESPECIALSYSTERMERRORFLAG ) == 17 )
						{
							statusInfo.ErrorName = Resources.SystemError;
							statusInfo.ErrorNum = "0002";
							statusInfo.Explain = strErrorCode;
						}
					}
					else if ( ( flg & SYSTERMERROEFLG ) == 0 )
					{
						statusInfo.ErrorName = Resources.SystemError;
						statusInfo.ErrorNum = "0002";
						statusInfo.Explain = strErrorCode;
					}
					else
					{
						statusInfo.ErrorName = Resources.UnknownError;
						statusInfo.ErrorNum = Resources.UnknownError;
						statusInfo.Explain = strErrorCode;
					}
				}

				// Spaces go in at 24, 16 and then 8, highest first so the earlier positions stay
				// valid, splitting 32 digits into four groups of eight.
				if ( statusInfo.Explain.Length > 24 )
				{
					string burningErrorCode = statusInfo.Explain;
					burningErrorCode = burningErrorCode.Insert(24, " ");
					burningErrorCode = burningErrorCode.Insert(16, " ");
					burningErrorCode = burningErrorCode.Insert(8, " ");
					statusInfo.Explain = burningErrorCode;
				}
			}

			return statusInfo;
		}

		/// <summary>
		/// 履歴履歴のデータ解析を行う
		/// </summary>
		/// <param name="commandInfo">コマンド情報</param>
		/// <returns>システム情報</returns>
		internal static List<SystemDataInfo> AnalyseSystemDataCode(CommandInfo commandInfo)
		{
			List<SystemDataInfo> systemDatas = new List<SystemDataInfo>();
			// A zero error number from the reply means there is no history.
			if ( commandInfo.ErrorNum == 0 )
			{
				return systemDatas;
			}
			string errCodeFormat = "X2";                        // エラーコードのフォーマット指定
			// Any exception goes to the message service, and the records built so far are
			// returned.
			try
			{
				// 取得コードを変換
				for ( int i = 0; i < commandInfo.Bytes.Length; i += 36 )
				{
					// Records are 36 bytes: epoch seconds, then the 16-byte code; the last 16
					// bytes are not read. Every record is added.
					int plctime = BitConverter.ToInt32( commandInfo.Bytes, i );
					StringBuilder errorCodeSB = new StringBuilder();
					// 4バイト目からの16バイトのデータをエラーコードとして取得する
					for ( int n = i + 4; n < i + 20; n += 4 )
					{
						errorCodeSB.Append( BitConverter.ToInt32( commandInfo.Bytes, n ).ToString( errCodeFormat ).PadLeft( 8, '0' ) );
					}

					string strErrorCode = errorCodeSB.ToString();

					// 履歴表示全情報
					SystemDataInfo systemDataInfo = new SystemDataInfo();
					systemDataInfo.ErrorCode = strErrorCode;
					// The converted DateTime has kind Unspecified, which ToLocalTime treats as
					// UTC.
					systemDataInfo.PlcDateTime = ConvertTimeSpanToDateTime( plctime ).ToLocalTime();

					string resolveFrontErrCode = systemDataInfo.ErrorCode.Substring(0, 21);
					string resolveBackErrCode = systemDataInfo.ErrorCode.Substring(24, 8);
					string searchMark = resolveFrontErrCode + @"[\w]{3}" + resolveBackErrCode;
					bool isAgreeErrCode = false;
					string aggreedcode = string.Empty;
					Regex searchRegex = new Regex(searchMark);
					foreach ( string errCode in Helper.ErrorFileObjects.Keys )
					{
						if ( searchRegex.IsMatch(errCode) )
						{
							isAgreeErrCode = true;
							aggreedcode = errCode;
							break;
						}
					}
					if ( isAgreeErrCode )
					{
						ErrorFileObject errorObject = Helper.ErrorFileObjects[aggreedcode];
						systemDataInfo.ErrorName = errorObject.ErrorName;
						// Matched entries show the localized content, and the spacing step below
						// is skipped for them.
						systemDataInfo.Explain = errorObject.ErrorContent;
						// [2014/05/14] GMProgrammer 新旧転送用の変更 Start
						if ( GMCommonUtil.CheckDeviceVersion( new Version( 1, 4, 1, 0 ) ) )
						{
							systemDataInfo.ErrorNum = errorObject.ErrorNum2;
						}
						else
						{
							systemDataInfo.ErrorNum = errorObject.ErrorNum;
						}
						// [2014/05/14] GMProgrammer 新旧転送用の変更 End
					}
					else
					{
						int flg = Convert.ToInt32(systemDataInfo.ErrorCode.Substring(20, 1), 16);
						if ( ( flg & CODESYSERRORFLG ) == 0 )
						{
							int especialFlg = Convert.ToInt32( systemDataInfo.ErrorCode.Substring( 24, 2 ), 16 );
							if ( ( especialFlg & ESPECIALCODESYSERRORFLG ) == 193 )
							{
								systemDataInfo.ErrorName = Resources.CodesysError;
								systemDataInfo.ErrorNum = "0300";
								systemDataInfo.Explain = strErrorCode;
							}
							else if ( ( especialFlg & ESPECIALSYSTERMERRORFLAG ) == 17 )
							{
								systemDataInfo.ErrorName = Resources.SystemError;
								systemDataInfo.ErrorNum = "0002";
								systemDataInfo.Explain = strErrorCode;
							}
						}
						else if ( ( flg & SYSTERMERROEFLG ) == 0 )
						{
							systemDataInfo.ErrorName = Resources.SystemError;
							systemDataInfo.ErrorNum = "0002";
							systemDataInfo.Explain = strErrorCode;
						}
						else
						{
							systemDataInfo.ErrorName = Resources.UnknownError;
							systemDataInfo.ErrorNum = Resources.UnknownError;
							systemDataInfo.Explain = strErrorCode;
						}
					}

					if ( !isAgreeErrCode && systemDataInfo.Explain.Length > 24 )
					{
						string burningErrorCode = systemDataInfo.Explain;
						burningErrorCode = burningErrorCode.Insert(24, " ");
						burningErrorCode = burningErrorCode.Insert(16, " ");
						burningErrorCode = burningErrorCode.Insert(8, " ");
						systemDataInfo.Explain = burningErrorCode;

					}
					// The four extra columns are always "-" here.
					systemDataInfo.ExValue1 = "-";
					systemDataInfo.ExValue2 = "-";
					systemDataInfo.ExValue3 = "-";
					systemDataInfo.ExValue4 = "-";
					systemDatas.Add(systemDataInfo);
				}
			}
			catch(Exception ex)
			{
				_3S.ElreVia.Core.SystemInstances.Engine.MessageService.Error(ex.Message);
			}
			return systemDatas;
		}

		/// <summary>
		/// エポック時刻からDateTimeへ変換する
		/// </summary>
		/// <param name="timeSpan">時刻(エポック)</param>
		/// <returns>日時</returns>
		private static DateTime ConvertTimeSpanToDateTime(long timeSpan)
		{
			DateTime startTime = new System.DateTime(1970, 1, 1);
			// Seconds times 10,000,000 gives ticks, computed in long; for example, 90 becomes
			// 900,000,000 ticks, 1.5 minutes past the epoch.
			System.TimeSpan targetTimeSpan = new System.TimeSpan(timeSpan * 10000 * 1000);	// エポック時刻(秒)からTimeSpanに変換
			DateTime resultTime = startTime.Add(targetTimeSpan);
			return resultTime;
		}

		/// <summary>
		/// Fallback masks: 0xC and 0x8 test hex digit 20, while 0xC1 and 0x11 test the top byte of
		/// the last word.
		/// </summary>
		private static readonly int CODESYSERRORFLG = 0xC;               // CODESYSエラー判定用
		private static readonly int ESPECIALCODESYSERRORFLG = 0xC1;      // CODESYSエラー判定用
		private static readonly int SYSTERMERROEFLG = 0x8;               // システムエラー判定用
		private static readonly int ESPECIALSYSTERMERRORFLAG = 0x11;     // システムエラー判定用
		#endregion
	}
}
