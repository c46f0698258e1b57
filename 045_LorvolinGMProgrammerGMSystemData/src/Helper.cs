/*
 * Loads the error-definition table from ErrorTransfer.csv in the Common folder under the component
 * root. The table is a dictionary keyed by the first CSV column and is cached in a static field
 * for the code-analysis methods to look up.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using _3S.ElreVia.Core.Components;
using Lorvolin.GMProgrammer.GMCommon.Properties;

namespace Lorvolin.GMProgrammer.GMSystemData
{
	/// <summary>
	/// ヘルパークラス
	/// </summary>
	internal static class Helper
	{
		/// <summary>
		/// データベースフォルダパス
		/// </summary>
		internal static readonly string DATABASEDIR = Path.Combine(ComponentManager.Singleton.RootFolder, "Common");

		/// <summary>
		/// エラー抽出ファイル名
		/// </summary>
		internal static readonly string ERRORFILENAME = "ErrorTransfer.csv";

		/// <summary>
		/// エラー抽出ファイルパス
		/// </summary>
		internal static readonly string FilePath = Path.Combine(DATABASEDIR, ERRORFILENAME);

		/// <summary>
		/// エラー抽出ファイルオブジェクト
		/// </summary>
		private static Dictionary<string, ErrorFileObject> errorFileObjects;

		/// <summary>
		/// エラー抽出ファイルオブジェクト
		/// ※未読込の場合はファイルを読み込む
		/// </summary>
		internal static Dictionary<string, ErrorFileObject> ErrorFileObjects
		{
			get
			{
				// A null or empty cache triggers a read, so a file with no usable rows is read
				// again on every access.
				if ( errorFileObjects == null || errorFileObjects.Count < 1 )
				{
					errorFileObjects = ReadErrorFile();
				}
				return errorFileObjects;
			}
		}

		/// <summary>
		/// エラー抽出ファイルの読込を行う
		/// </summary>
		internal static Dictionary<string, ErrorFileObject> ReadErrorFile()
		{
			Dictionary<string, ErrorFileObject> errorFileObjects = new Dictionary<string, ErrorFileObject>();
			try
			{
				foreach ( string errorFileLine in File.ReadAllLines(FilePath, Encoding.UTF8) )
				{
					// Lines that start with # after trimming are comments; rows are split on every
					// comma, and rows with fewer than 12 fields are skipped.
					if ( errorFileLine.Trim().StartsWith("#") )
						continue;

					string[] errorFileRowData = errorFileLine.Trim().Split(',');
					if ( errorFileRowData.Length < 12 )
						continue;

					// Columns 3-5 hold the Japanese text, 6-8 the default text and 9-11 the
					// Chinese text.
					ErrorFileObject errorFileObject = new ErrorFileObject()
					{
						ErrorCode = errorFileRowData[0],
						ErrorNum = errorFileRowData[1],
						ErrorNum2 = errorFileRowData[2],
						ErrorNameJa = errorFileRowData[3],
						OperationJa = errorFileRowData[4],
						ErrorContentJa = errorFileRowData[5],
						ErrorName = errorFileRowData[6],
						Operation = errorFileRowData[7],
						ErrorContent = errorFileRowData[8],
						ErrorNameZh = errorFileRowData[9],
						OperationZh = errorFileRowData[10],
						ErrorContentZh = errorFileRowData[11]
					};

					// On a duplicate code the first row wins.
					if ( !errorFileObjects.ContainsKey(errorFileRowData[0]) )
						errorFileObjects.Add(errorFileRowData[0], errorFileObject);
				}
			}
			catch ( System.Exception )
			{
				// Any failure, not only a missing file, is rethrown as a plain Exception whose
				// message is Resources.FileNotExist followed by the path.
				throw new System.Exception(Resources.FileNotExist + FilePath);
			}
			return errorFileObjects;
		}

		/// <summary>
		/// ファイルの存在チェック
		/// </summary>
		internal static bool IsErrorFileExist()
		{
			return File.Exists(FilePath);
		}
	}
}
