/*
 * Builds a printed summary of the task shown in a GMTaskEditor and hands it out page by page. The
 * constructor calls Dump once. Dump reads the editor's labels and the task from GetTaskToRead and
 * builds GMPrintLine rows for the type, priority, cyclic interval or event, watchdog settings and
 * assigned POUs. PrintPage draws those rows from iCurrentLine onward, and since that index
 * survives between calls, each page continues where the previous one stopped.
 */
using System;
using _3S.ElreVia.Core.Printing;
using System.Collections;
using _3S.ElreVia.TaskConfig;
using System.Drawing;
using Lorvolin.GMProgrammer.GMCommon;
using System.Resources;
using Lorvolin.GMProgrammer.GMTaskEditor;

namespace Lorvolin.GMProgrammer.GMTaskEditor
{
    public class GMTaskPrintPainter : IPrintPainter
    {
        private readonly GMTaskEditor taskEd;

        //Print lines
        private int iCurrentLine;
        private readonly ArrayList alLines = new ArrayList();

        public GMTaskPrintPainter(GMTaskEditor taskEd)
        {
            this.taskEd = taskEd;           
            // The rows capture the task and label texts as they are when the painter is created.
            alLines = Dump();
        }

        public bool PrintPage(Graphics g, Rectangle pageRect, out int nConsumedHeight)
        {
            nConsumedHeight = 0;


            Font fnt = taskEd.Font;
            Brush brush = new SolidBrush(Color.Black);
            int nYPos = pageRect.Top;

            while (iCurrentLine < alLines.Count)
            {
                GMPrintLine pl = alLines[iCurrentLine] as GMPrintLine;
                // Each row gets the page's remaining height: the page height minus what this call
                // has already used.
                Rectangle rect = new Rectangle(pageRect.X,nYPos,pageRect.Width,pageRect.Height - nConsumedHeight);

                if (pl != null)
                {
                    int nHeight = pl.Print(g, rect, fnt, brush);

                    // A negative height means the row did not fit. iCurrentLine stays unchanged so
                    // that row starts the next page, and true asks for another page.
                    if (nHeight < 0)
                        return true; // ends in the middle of the page

                    iCurrentLine++;
                    nYPos += nHeight;
                    nConsumedHeight += nHeight;
                }
            }

            // Reached once every row has been printed.
            return false;
        }

        public string GetTmp(string tmp)
        {
            // Cuts a label at its first '(' so that "Label (unit)" becomes "Label "; text without
            // '(' is returned unchanged.
            int iPos = tmp.IndexOf('(');
            if (iPos != -1)
            {
                string s = tmp.Remove(iPos, tmp.Length - iPos);
                return s;
            }
            else
                return tmp;
        }

        ArrayList Dump()
        {
            ITaskObject currentTask;
            currentTask = taskEd.GetTaskToRead();
            ArrayList dumpText = new ArrayList();
            string txt;
            string temp = taskEd.lblPriority.Text; // Priority:
            string strLblPriority = GetTmp(temp);

            string strPOUs;
            // Motion tasks with an external cycle print the type, the priority and the external
            // type. Cycle-list motion, user and system tasks add the cyclic interval or the event.
            switch (taskEd.TaskType)
            {
                case GMProgrammerDefine.TaskDefault.TaskMotion:
                    dumpText.Add(new GMPrintLine(taskEd.lblTaskType.Text + taskEd.txtTaskType.Text));
                    dumpText.Add(new GMPrintLine(strLblPriority + ": " + currentTask.Priority.ToString()));
                    dumpText.Add(new GMPrintLine(taskEd.grpType.Text + ": " + taskEd.lblExternal.Text));
					break;
                case GMProgrammerDefine.TaskDefault.TaskTask:
                case GMProgrammerDefine.TaskDefault.TaskUser:
                case GMProgrammerDefine.TaskDefault.TaskSystem:
                    dumpText.Add(new GMPrintLine(taskEd.lblTaskType.Text + taskEd.txtTaskType.Text));
                    dumpText.Add(new GMPrintLine(strLblPriority + ": " + currentTask.Priority.ToString()));
                    switch (currentTask.KindOf)
                    {
                        case KindOfTask.Cyclic:
                            dumpText.Add(new GMPrintLine(taskEd.grpType.Text + ": " + GMCommon.Properties.Resources.TASK_TYPE_CYCLIC));
                            txt = taskEd.lblInterval.Text;
                            txt = GetTmp(txt);
	                        // Example: interval "T#4000µs" with unit "µs" becomes "t#4000µs", then
	                        // "4000µs", then "4000", and the unit is appended once to give
	                        // "4000µs". An interval reduced to empty is printed without a unit.
	                        string strInterval = currentTask.Interval.ToLower();
	                        if (strInterval.IndexOf("t#") != -1)
		                        strInterval = strInterval.Remove(0, 2);
	                        strInterval = strInterval.Replace(currentTask.IntervalUnit.Trim(), string.Empty);
	                        if (!string.IsNullOrEmpty(strInterval))
		                        strInterval += currentTask.IntervalUnit.Trim();
                            dumpText.Add(new GMPrintLine(txt + ": " + strInterval));
                            break;
                        case KindOfTask.Event:
                            dumpText.Add(new GMPrintLine(taskEd.grpType.Text + ": " + GMCommon.Properties.Resources.TASK_TYPE_EVENT));
                            txt = taskEd.lblEvent.Text;
                            txt = GetTmp(txt);
                            dumpText.Add(new GMPrintLine(txt + ": " + currentTask.Event));
                            break;
                    }
                    break;
            }

            // Watchdog and POU rows follow for every task type, including TaskType values the
            // switch does not list; those add no type or priority rows.
            if (currentTask.Watchdog.Enabled)
            {
                dumpText.Add(new GMPrintLine(taskEd.grpWatchdog.Text + ": " + GMCommon.Properties.Resources.Enable));
                temp = taskEd.lblTime.Text;
            	txt =  GetTmp(temp);
	            // The watchdog time is normalised like the cyclic interval: the t# prefix is
	            // dropped, the unit is removed and then appended once.
	            string strTime = currentTask.Watchdog.Time.ToLower();
	            if (strTime.IndexOf("t#") != -1)
		            strTime = strTime.Remove(0, 2);
	            strTime = strTime.Replace(currentTask.Watchdog.TimeUnit.Trim(), string.Empty);
	            if (!string.IsNullOrEmpty(strTime))
		            strTime += currentTask.Watchdog.TimeUnit.Trim();
                dumpText.Add(new GMPrintLine(txt + ": " + strTime));
                temp = taskEd.lblSensitivity.Text;
                txt =GetTmp(temp);
                dumpText.Add(new GMPrintLine(txt + ": " + currentTask.Watchdog.Sensitivity.ToString()));
            }
            else
            {
                dumpText.Add(new GMPrintLine(taskEd.grpWatchdog.Text + ": " + GMCommon.Properties.Resources.Disable));
            }
                       
            
            strPOUs = taskEd.grpPOUs.Text + ": ";
            // A task without POUs still prints the heading on a row of its own.
            if (currentTask.POUs.Count == 0)
            {
                dumpText.Add(new GMPrintLine(strPOUs));
            }
            else
            {                                
                for (int i = 0; i < currentTask.POUs.Count; i++)
                {
                    IPouObject pobj = currentTask.POUs[i];
                    string str = pobj.Name;
                    // A non-blank POU comment is appended in (* *) form after the name.
                    if (pobj.Comment.Trim() != string.Empty)
                    {
                        str += " (*" + pobj.Comment + "*)";
                    }

					// The first POU shares a row with the heading. Each later POU gets its own
					// row, built with an empty first text and the heading passed as a further
					// argument.
					if (i == 0)
					{
						dumpText.Add(new GMPrintLine(strPOUs, str));
					}
					else
					{
						dumpText.Add(new GMPrintLine(string.Empty, str, strPOUs));
					}
                }
            }
            return dumpText;
        }
    }
}
