using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Lorvolin.GMProgrammer.GMPlotLib
{
	/// <summary>
	/// Speichert die Konfiguration eines Achsensystems in einem PlotLib ab.
	/// </summary>
	public class AxisSystemConfigClass
	{
		#region variablen

		/// <summary>
		/// public, für AxisSystemEditor
		/// </summary>
		public PlotLibTypeConverter TcConverterX;

		/// <summary>
		/// public, für AxisSystemEditor
		/// </summary>
		public PlotLibTypeConverter TcConverterY;

		/// <summary>
		/// Ursprung des Achsensystems
		/// </summary>
		public Point PPosition;

		/// <summary>
		/// Richtung des Achsensystems
		/// </summary>
		public Point PDirection;

		/// <summary>
		/// Achseneinteilung für X-Achse
		/// </summary>
		public SubDivisionConfigClass [] PsubX;

		/// <summary>
		/// Achseneinteilung für Y-Achse
		/// </summary>
		public SubDivisionConfigClass [] PsubY;

		/// <summary>
		/// (de-)aktiviert die Anpassung der Achsengrenzen während des Zeichnens.
		/// </summary>
		/// <remarks>
		/// Wenn die Achse aktiv ist, sollte ein Stift bzw. Font richtung außen ragen.
		/// </remarks>
		public int NForceFrontiers;

		/// <summary>
		/// Pen, mit dem die Achsenlinie gezeichnet wird
		/// </summary>
		/// <remarks>
		/// Da der Pen nicht von der IPlot-Iterface-Strucktur abhängig ist, sondern die 
		/// Achse speziell für den PlotLib angepasst ist, darf hier auch beim Dash-Style 
		/// auf die Unterscheidung verschiedener Darstellung(FrameWork <-> PlotLib) verzichtet werden.
		/// </remarks>
		public Pen PPen;

		/// <summary>
		/// Vententyp beider Achsen
		/// </summary>
		public int NPaintArrow;

		/// <summary>
		/// Ventengröße beider Achsen
		/// </summary>
		public int NArrowSize;

		/// <summary>
		/// Beschriftung für die X-Achse.
		/// </summary>
		public string StDescriptionXText;

		/// <summary>
		/// Darstellungsstil für Beschriftung der X-Achse
		/// </summary>
		/// <remarks>
		/// 0: linear
		/// 1: logarithmisch
		/// </remarks>
		public int NDescriptionXStyle;

		/// <summary>
		/// Beschriftung für die Y-Achse
		/// </summary>
		public string StDescriptionYText;

		/// <summary>
		/// Font für die X-Achse
		/// </summary>
		public Font FDescriptionXFont;

		/// <summary>
		/// Font für die Y-Achse
		/// </summary>
		public Font FDescriptionYFont;

		/// <summary>
		/// Darstellungsstil für Beschriftung der Y-Achse
		/// </summary>
		/// <remarks>
		/// 0: linear
		/// 1: logarithmisch
		/// </remarks>
		public int NDescriptionYStyle;

		
		
		private object[] oFrontiersX;

		private object[] oFrontiersY;
		
		#endregion

		#region konstruktoren
		/// <summary>
		/// Konstruktor für die Achsensystem-Konfiguration im Overlayer-Modus
		/// </summary>
		public AxisSystemConfigClass()
		{
			NPaintArrow=1;
			NArrowSize=3;
			StDescriptionXText=string.Empty;
			NDescriptionXStyle=0;
			StDescriptionYText=string.Empty;
			NDescriptionYStyle=0;

			// Default axis pen: black, width 1, solid.
			PPen = new Pen(Color.Black, 1);

			TcConverterX=new PlotLibTypeConverter();
			TcConverterY=new PlotLibTypeConverter();
			oFrontiersX=new object[2];
			oFrontiersY=new object[2];

			NForceFrontiers=8;
			PDirection=new Point(1, -1);
			PPosition=new Point(-1, 1);
			FDescriptionYFont=null;
			FDescriptionXFont=null;
		}
	
		/// <summary>
		/// Konstruktor für die Achsensystem-Konfiguration
		/// </summary>
		public AxisSystemConfigClass(object[] pX, object[] pY)
		{
			// Same defaults as in the parameterless constructor; oFrontiersX and oFrontiersY keep
			// the arrays passed in, without a copy.
			oFrontiersX=pX;
			oFrontiersY=pY;

			TcConverterX=new PlotLibTypeConverter();
			TcConverterY=new PlotLibTypeConverter();

			NPaintArrow=1;
			NArrowSize=3;
			StDescriptionXText=string.Empty;
			NDescriptionXStyle=0;
			StDescriptionYText=string.Empty;
			NDescriptionYStyle=0;
			
			PPen = new Pen(Color.Black, 1);

			NForceFrontiers=8;
			PDirection=new Point(1, -1);
			PPosition=new Point(-1, 1);
			FDescriptionYFont=null;
			FDescriptionXFont=null;
		}      

		/// <summary>
		/// Konstruktor für die Achsensystem-Konfiguration, welche 
		/// aus einem vorhandem Hashtable Eigenschaften bezieht
		/// </summary>
		/// <param name="hash">Eigenschaften des Achsensystems</param>
		/// <param name="nIDPlotLib">ID des Plots</param>
		/// <param name="nIDAxis">ID der Achse</param>
		/// <remarks>
		/// Überträgt die in der Hashtable gespeicherten Achsensystem-Eigenschaften
		/// in die Eigenschaften der Instanz (this)
		/// </remarks>
		public AxisSystemConfigClass(Hashtable hash, int nIDPlotLib, int nIDAxis)
		{					
			// The value read here is overwritten further down by the "Axis AxisDirection X" key,
			// so only that later key decides PDirection.X; this lookup still throws if the key is
			// absent, because unboxing null to int fails.
			PDirection.X= (int)hash["Axis SubDivision Direction X "+nIDPlotLib.ToString()
									+" "+nIDAxis.ToString()];

			// The frontiers are stored as whatever object the table holds, with no conversion back
			// from the number written by ConvertToNumber; a missing key leaves a null entry.
			oFrontiersX=new object[2];
			oFrontiersY=new object[2];
			
			oFrontiersX[0]=hash["Axis VirutalFrontier Left "+nIDPlotLib.ToString()
									+" "+nIDAxis.ToString()];							
			oFrontiersX[1]=hash["Axis VirutalFrontier Right "+nIDPlotLib.ToString()
									+" "+nIDAxis.ToString()];
			oFrontiersY[0]=hash["Axis VirutalFrontier Top "+nIDPlotLib.ToString()
									+" "+nIDAxis.ToString()];							
			oFrontiersY[1]=hash["Axis VirutalFrontier Bottom "+nIDPlotLib.ToString()
									+" "+nIDAxis.ToString()];
			
			
			//für Converter-Instanzen ist es sinnvoll,die eigene PlotLibTypeConverter-Klasse zu benutzen.
			//hier:aufbau eigene Instanzen

			TcConverterX=new PlotLibTypeConverter();
			TcConverterY=new PlotLibTypeConverter();
					

			//Axisposition
			PPosition=new Point();
			// These keys have no Contains check, so the table must hold them as boxed int, or the
			// cast throws; the same holds for direction, AutoScale, pen and arrow keys below.
			PPosition.X= (int)hash["Axis AxisPosition X "+nIDPlotLib.ToString()
									+" "+nIDAxis.ToString()];							
			PPosition.Y= (int)hash["Axis AxisPosition Y "+nIDPlotLib.ToString()
									+" "+nIDAxis.ToString()];

			//AxisDirection
			PDirection=new Point();
			PDirection.X= (int)hash["Axis AxisDirection X "+nIDPlotLib.ToString()
									+" "+nIDAxis.ToString()];							
			PDirection.Y= (int)hash["Axis AxisDirection Y "+nIDPlotLib.ToString()
									+" "+nIDAxis.ToString()];

			NForceFrontiers= (int)hash["Axis AutoScale "+nIDPlotLib.ToString()
									+" "+nIDAxis.ToString()];

			//Pen aufbauen
			float PenWidth=(float)hash["Axis Pen Width "+nIDPlotLib.ToString()
									+" "+nIDAxis.ToString()];

			// The colour travels as a packed ARGB int written by Color.ToArgb, and Color.FromArgb
			// restores it including alpha.
			PPen= new Pen(Color.FromArgb(
				(int)hash["Axis Pen Color "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()]),
				PenWidth);

			// DashStyle is stored as the boxed enum itself; unboxing to the enum also works for a
			// boxed int, but not for a value of another integral type.
			PPen.DashStyle=(System.Drawing.Drawing2D.DashStyle)hash["Axis Pen Dashstyle "+nIDPlotLib.ToString()
															   +" "+nIDAxis.ToString()];															

			//Arrow
			NPaintArrow=(int)hash["Axis Arrow Style "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()];
			NArrowSize=(int)hash["Axis Arrow Size "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()];

			// Captions and their styles are optional keys; a missing entry falls back to the same
			// defaults that the other constructors set.
			if (hash.Contains("Axis LegendX Text "+nIDPlotLib.ToString()+" "
				+nIDAxis.ToString()))
				 StDescriptionXText=(string)hash["Axis LegendX Text "+nIDPlotLib.ToString()+" "
												+nIDAxis.ToString()];
			else
				StDescriptionXText=string.Empty;

			if (hash.Contains("Axis LegendX Style "+nIDPlotLib.ToString()+" "
				+nIDAxis.ToString()))
				NDescriptionXStyle=(int)hash["Axis LegendX Style "+nIDPlotLib.ToString()+" "
												+nIDAxis.ToString()];
			else
				NDescriptionXStyle=0;

			if (hash.Contains("Axis LegendY Text "+nIDPlotLib.ToString()+" "
				+nIDAxis.ToString()))
				 StDescriptionYText=(string)hash["Axis LegendY Text "+nIDPlotLib.ToString()+" "
												+nIDAxis.ToString()];
			else
				StDescriptionYText=string.Empty;

			if (hash.Contains("Axis LegendY Style "+nIDPlotLib.ToString()+" "
				+nIDAxis.ToString()))
				NDescriptionYStyle=(int)hash["Axis LegendY Style "+nIDPlotLib.ToString()+" "
												+nIDAxis.ToString()];
			else
				NDescriptionYStyle=0;

			// Without the count key PsubX stays null, and WriteToHashtable then writes no
			// subdivision data either, so the round trip keeps the null.
			if (hash.Contains("Axis X SubDivision Number "+nIDPlotLib.ToString()+" "
										+nIDAxis.ToString()))
			{
				// X subdivisions use odd indices (l*2+1) and Y subdivisions even ones (k*2), so
				// both share one key space per axis without colliding; index 1 for X slot 0, 0 for
				// Y slot 0, 3 for X slot 1, and so on. WriteToHashtable must use the same scheme.
				PsubX= new SubDivisionConfigClass[(int)hash["Axis X SubDivision Number "
												  +nIDPlotLib.ToString()+" "+nIDAxis.ToString()]];
				for (int l=0; l<PsubX.Length;l++)
					PsubX[l]=new SubDivisionConfigClass(hash, nIDPlotLib, nIDAxis, l*2+1);
			}

			if (hash.Contains("Axis Y SubDivision Number "+nIDPlotLib.ToString()+" "
										+nIDAxis.ToString()))
			{
				PsubY= new SubDivisionConfigClass[(int)hash["Axis Y SubDivision Number "
												  +nIDPlotLib.ToString()+" "+nIDAxis.ToString()]];
				for (int k=0; k<PsubY.Length;k++)
					PsubY[k]=new SubDivisionConfigClass(hash, nIDPlotLib, nIDAxis, k*2);
			}

			// A font is rebuilt only if both size and name are present; otherwise the field stays
			// null, which matches what WriteToHashtable omits for a null font.
			if (hash.Contains("Axis LegendX Font Size "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()))
			{
				if (hash.Contains("Axis LegendX Font Name "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()))
					FDescriptionXFont= new Font((string) hash["Axis LegendX Font Name "+nIDPlotLib.ToString()+" "
																 +nIDAxis.ToString()],
												(float)hash["Axis LegendX Font Size "+nIDPlotLib.ToString()
															 +" "+nIDAxis.ToString()]);
			}

			if (hash.Contains("Axis LegendY Font Size "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()))
			{
				if (hash.Contains("Axis LegendY Font Name "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()))
					FDescriptionYFont= new Font((string) hash["Axis LegendY Font Name "+nIDPlotLib.ToString()+" "
																 +nIDAxis.ToString()], 
												(float)hash["Axis LegendY Font Size "+nIDPlotLib.ToString()
															 +" "+nIDAxis.ToString()]);
         
			}
		}

		#endregion
		#region props
		/// <summary>
		/// X-Achsengrenzen des virtuellen Bereiches
		/// </summary>
		public object[] XFrontiers
		{ 
			get { return oFrontiersX;}
			set { oFrontiersX=value;}
		}

		/// <summary>
		/// Y-Achsengrenzen des virtuellen Bereiches
		/// </summary>
		public object[] YFrontiers
		{ 
			get { return oFrontiersY;}
			set { oFrontiersY=value;}
		}
		#endregion
		#region methoden


		/// <summary>
		/// Abfüllen der Eigenschaften in ein Hashtable.
		/// </summary>
		/// <param name="hash">Die Hashtable.</param>
		/// <param name="nIDPlotLib">ID des Plotlibs.</param>
		/// <param name="nIDAxis">ID der Achse.</param>
		/// <returns>false, falls Unteraufruf fehlschlug</returns>
		public bool WriteToHashtable(Hashtable hash, int nIDPlotLib, int nIDAxis) 
		{
			bool nSuccess=true;
			StringConverter myStringConverter= new StringConverter();


			//Die Hashtable ist bereits angelegt.
			//finden einen einmaligen Eintrag
			hash.Add("Axis SubDivision Direction X "+nIDPlotLib.ToString()
					+" "+nIDAxis.ToString(), PDirection.X);
			
			// Hashtable.Add throws on a duplicate key, so this method can be called only once per
			// nIDPlotLib/nIDAxis pair on a given table. TcConverterX and TcConverterY are set by
			// every constructor or from outside; the parameterless one leaves two empty frontier
			// entries per axis.
			hash.Add("Axis VirutalFrontier Left "+nIDPlotLib.ToString()
				+" "+nIDAxis.ToString(), TcConverterX.ConvertToNumber(oFrontiersX[0]));
			
			hash.Add("Axis VirutalFrontier Right "+nIDPlotLib.ToString()
				+" "+nIDAxis.ToString(), TcConverterX.ConvertToNumber(oFrontiersX[1]));

			hash.Add("Axis VirutalFrontier Top "+nIDPlotLib.ToString()
				+" "+nIDAxis.ToString(), TcConverterY.ConvertToNumber(oFrontiersY[0]));
			
			hash.Add("Axis VirutalFrontier Bottom "+nIDPlotLib.ToString()
				+" "+nIDAxis.ToString(), TcConverterY.ConvertToNumber(oFrontiersY[1]));

			hash.Add("Axis AxisPosition X "+nIDPlotLib.ToString()
				+" "+nIDAxis.ToString(), PPosition.X);
			
			hash.Add("Axis AxisPosition Y "+nIDPlotLib.ToString()
				+" "+nIDAxis.ToString(), PPosition.Y);

			// Direction X is written twice under two keys; reading back takes this key last, so
			// both carry the same value.
			hash.Add("Axis AxisDirection X "+nIDPlotLib.ToString()
				+" "+nIDAxis.ToString(), PDirection.X);
			
			hash.Add("Axis AxisDirection Y "+nIDPlotLib.ToString()
				+" "+nIDAxis.ToString(), PDirection.Y);

			hash.Add("Axis AutoScale "+nIDPlotLib.ToString()+" "+nIDAxis.ToString(), NForceFrontiers);

			
			
			//Pen-Daten
			hash.Add("Axis Pen Width "+nIDPlotLib.ToString()
					+" "+nIDAxis.ToString(), PPen.Width);
			
			// Stored as an int so it can be read back with Color.FromArgb.
			hash.Add("Axis Pen Color "+nIDPlotLib.ToString()
					+" "+nIDAxis.ToString(), PPen.Color.ToArgb());
			
			hash.Add("Axis Pen Dashstyle "+nIDPlotLib.ToString()
					+" "+nIDAxis.ToString(), PPen.DashStyle);

			//Achsenbeschriftung

			hash.Add("Axis Arrow Style "+nIDPlotLib.ToString()
					+" "+nIDAxis.ToString(), NPaintArrow);

			hash.Add("Axis Arrow Size "+nIDPlotLib.ToString()
					+" "+nIDAxis.ToString(), NArrowSize);

			hash.Add("Axis LegendX Text "+nIDPlotLib.ToString()
				+" "+nIDAxis.ToString(), StDescriptionXText);

			hash.Add("Axis LegendX Style "+nIDPlotLib.ToString()
				+" "+nIDAxis.ToString(), NDescriptionXStyle);

			hash.Add("Axis LegendY Text "+nIDPlotLib.ToString()
				+" "+nIDAxis.ToString(), StDescriptionYText);

			hash.Add("Axis LegendY Style "+nIDPlotLib.ToString()
				+" "+nIDAxis.ToString(), NDescriptionYStyle);


			//die Hashtable der Axis schreiben

			if (PsubX!=null)
			{
				hash.Add("Axis X SubDivision Number "+nIDPlotLib.ToString()
						+" "+nIDAxis.ToString(), PsubX.Length);
				
                // The && short-circuits, so after the first subdivision returns false the
                // remaining subdivisions are not written at all and their keys are missing from
                // the table.
                for (int l=0; l<PsubX.Length; l++)
					nSuccess=nSuccess&&PsubX[l].WriteToHashtable(hash, nIDPlotLib, nIDAxis, l*2+1);
			}
			
			if (PsubY!=null)
			{
				hash.Add("Axis Y SubDivision Number "+nIDPlotLib.ToString()
					+" "+nIDAxis.ToString(), PsubY.Length);
				
				for (int l=0; l<PsubY.Length; l++)
					nSuccess=nSuccess&&PsubY[l].WriteToHashtable(hash, nIDPlotLib, nIDAxis, l*2);
			}

			if (FDescriptionXFont!=null)
			{
				// Size and name are written together, because reading back needs both keys before
				// it builds the font.
				hash.Add("Axis LegendX Font Size "+nIDPlotLib.ToString()
					+" "+nIDAxis.ToString(), FDescriptionXFont.Size);
				
				hash.Add("Axis LegendX Font Name "+nIDPlotLib.ToString()
					+" "+nIDAxis.ToString(), FDescriptionXFont.Name);
			}
			
			if (FDescriptionYFont!=null)
			{
				hash.Add("Axis LegendY Font Size "+nIDPlotLib.ToString()
					+" "+nIDAxis.ToString(), FDescriptionYFont.Size);
				
				hash.Add("Axis LegendY Font Name "+nIDPlotLib.ToString()
					+" "+nIDAxis.ToString(), FDescriptionYFont.Name);
			}
			// true only if every subdivision reported success; keys added before a failing call
			// stay in the table.
			return nSuccess;
		}
		#endregion
	}
}
