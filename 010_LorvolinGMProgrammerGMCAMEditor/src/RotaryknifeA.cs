/*
 * Describes one knife profile as four items in the order N, R, L, W. Every item has a name,
 * symbol, unit, range text and description, and each array below holds its entries in that order.
 * The values sit in a list of doubles with defaults {1, 30.0, 10, 100}, and N is typed "int" while
 * the others are "double". The defaults meet the L rule: with W=100 and R=30, 0.1 < 10 < 80 and 10
 * < 48.
 */
using System.Windows.Forms;
using Lorvolin.GMProgrammer.GMCAMEditor.Properties;

namespace Lorvolin.GMProgrammer.GMCAMEditor
{
	/// <summary>
	/// Each override returns its own array or list directly, not a copy, so changes by a caller
	/// affect this instance.
	/// </summary>
	public class RotaryknifeA : RotaryknifeBase
	{
		// 項目名
		// N，R，L，W
		private string[] itemName = new string[]
			{
				Resources.RotaryknifeA_N_Project,
				Resources.RotaryknifeA_R_Project,
				Resources.RotaryknifeA_L_Project,
				Resources.RotaryknifeA_W_Project,
			};

		// 項目名の記号
		// N，R，L，W
		private string[] itemNumber = new string[]
			{
				"N",
				"R",
				"L",
				"W",
			};

		// アイテムの単位
		private string[] itemUnit = new string[]
			{
				"-",
				"mm",
				"mm",
				"mm"
			};

		// アイテムの範囲表示用
		private string[] itemRangeForShowing = new string[]
			{
				"1 to 10",
				"1 to 500",
                "(0.001*W < L < 0.8*W) && (L < 1.6*R)",
				"1 to 10000"
			};

		// アイテムの範囲
		private string[] itemRange = new string[]
			{
				"1 <= N <= 10",
				"1 <= R <= 500",
                "(0.1%W < L < 80%W) && (L < 1.6*R)",
				"1 <= W <= 10000"
			};

		// 項目の説明
		private string[] itemContent = new string[]
			{
				Resources.RotaryknifeA_N_Content,
				Resources.RotaryknifeA_R_Content,
                Resources.RotaryknifeA_L_Content,
				Resources.RotaryknifeA_W_Content
			};

		// W,R 用のデータの型
		private string[] profileDatatypes = new string[]
			{
				"int",
				"double",
				"double",
				"double",
			};

		// デフォルト
		private System.Collections.Generic.List<double> profileDatas = new System.Collections.Generic.List<double>() { 1, 30.0, 10, 100 };

		/// <summary>
		/// A形の初期化にプロファイルを入れる
		/// </summary>
		/// <param name="profiles"></param>
		public RotaryknifeA(System.Collections.Generic.List<double> profiles)
		{
			// 該当しなければデフォルト値を入れる(おかしくなるよ)
			// これは使われないので、とりあえず
			if (profiles.Count != 4)
			{
				// A list without exactly four values leaves the defaults in place.
				return;
			}

			for (int j = 0; j < profiles.Count; j++)
			{
				// Copies values into this instance's own list, so later changes to the argument
				// list do not reach it.
				profileDatas[j] = profiles[j];
			}
		}

		public override string[] ItemName
		{
			get
			{
				return itemName;
			}
		}

		public override string[] ItemUnit
		{
			get
			{
				return itemUnit;
			}
		}

		public override string[] ItemRange
		{
			get
			{
				return itemRange;
			}
		}

		public override string[] ItemRangeForShowing
		{
			get
			{
				return itemRangeForShowing;
			}
		}
		
		public override string[] ItemContent
		{
			get
			{
				return itemContent;
			}
		}

		public override string[] ProfileDataTypes
		{
			get
			{
				return profileDatatypes;
			}
		}

		public override System.Collections.Generic.List<double> Profiledatas
		{
			get
			{
				return profileDatas;
			}
			set
			{
				// Replaces the list itself; nothing checks that the new list has four values.
				profileDatas = value;
			}
		}

		public override string[] ItemNumber
		{
			get
			{
				return itemNumber;
			}
		}

    }
}
