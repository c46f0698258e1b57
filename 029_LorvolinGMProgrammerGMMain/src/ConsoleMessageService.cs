/*
 * Implements the message-service interfaces on the console: errors, warnings and information are
 * written to standard error, and prompts read typed answers from standard input. Every overload
 * that carries detail handlers, message keys, format arguments or stored-result keys drops those
 * extras and forwards to a simpler overload. What actually happens is therefore decided by
 * MultipleChoicePrompt, the two basic Prompt overloads and the three basic output methods. The
 * Silent flag makes prompts return their default without reading input; it is set in the
 * constructor and can be changed afterward. Button-style prompts become numbered menus through
 * PromptInternal, which localizes each result and reuses MultipleChoicePrompt.
 */
using System;
using _3S.ElreVia.Core;
using _3S.ElreVia.Utilities;
using Lorvolin.GMProgrammer.GMCommon.Properties;

namespace Lorvolin.GMProgrammer.GM.Main
{
    /// <summary>
    /// Class implementing the 3S IMessageService interfaces that interacts with the console for non-silent properties.
    /// </summary>
    internal class ConsoleMessageService : IMessageService5, IMessageService4, IMessageService3, IMessageService2, IMessageService, ISilencableMessageService
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="bSilent">If true, prompts return their default result without user interaction. Otherwise calls interact with the console.</param>
        public ConsoleMessageService(bool bSilent)
        {
            // Silent has a public setter, so this is only the starting mode; each prompt checks
            // the flag at the moment it is called.
            Silent = bSilent;
        }
        #region IMessageService5
        /// <inheritdoc />
        public bool Silent { get; set; }
        /// <inheritdoc />
        public void ErrorWithDetails(string stMessage, EventHandler detailsClickHandler, EventArgs detailsClickArgs)
        {
            // The details handler and its arguments are not invoked here, so only the message text
            // reaches the console.
            Error(stMessage);
        }
        /// <inheritdoc />
        public void WarningWithDetails(string stMessage, EventHandler detailsClickHandler, EventArgs detailsClickArgs)
        {
            Warning(stMessage);
        }
        /// <inheritdoc />
        public void InformationWithDetails(string stMessage, EventHandler detailsClickHandler, EventArgs detailsClickArgs)
        {
            Information(stMessage);
        }
        /// <inheritdoc />
        public PromptResult PromptWithDetails(string stMessage, PromptChoice choice, PromptResult defaultResult, EventHandler detailsClickHandler, EventArgs detailsClickArgs)
        {
            // Details are dropped, so the Silent check and the handling of each choice come from
            // the basic Prompt overload.
            return Prompt(stMessage, choice, defaultResult);
        }
        /// <inheritdoc />
        public PromptResult PromptWithDetails(string stMessage, object[] items, PromptChoice choice, PromptResult defaultResult, out bool[] selection, EventHandler detailsClickHandler, EventArgs detailsClickArgs)
        {
            return Prompt(stMessage, items, choice, defaultResult, out selection);
        }
        /// <inheritdoc />
        public PromptResult PromptWithDetails(string stMessage, PromptChoice choice, PromptResult defaultResult, string stStoreResultText, string stStoredResultKey, EventHandler detailsClickHandler, EventArgs detailsClickArgs)
        {
            // The store text and key are ignored, so no answer is remembered and the user is asked
            // again on each call unless Silent is set.
            return Prompt(stMessage, choice, defaultResult);
        }
        #endregion
        #region IMessageService4
        /// <inheritdoc />
        public void ErrorWithDetails(string stMessage, EventHandler detailsClickHandler, EventArgs detailsClickArgs, string stMessageKey, params object[] messageArguments)
        {
            Error(stMessage);
        }
        /// <inheritdoc />
        public void WarningWithDetails(string stMessage, EventHandler detailsClickHandler, EventArgs detailsClickArgs, string stMessageKey, params object[] messageArguments)
        {
            Warning(stMessage);
        }
        /// <inheritdoc />
        public void InformationWithDetails(string stMessage, EventHandler detailsClickHandler, EventArgs detailsClickArgs, string stMessageKey, params object[] messageArguments)
        {
            Information(stMessage);
        }
        /// <inheritdoc />
        public PromptResult PromptWithDetails(string stMessage, PromptChoice choice, PromptResult defaultResult, EventHandler detailsClickHandler, EventArgs detailsClickArgs, string stMessageKey, params object[] messageArguments)
        {
            return Prompt(stMessage, choice, defaultResult);
        }
        /// <inheritdoc />
        public PromptResult PromptWithDetails(string stMessage, object[] items, PromptChoice choice, PromptResult defaultResult, out bool[] selection, EventHandler detailsClickHandler, EventArgs detailsClickArgs, string stMessageKey, params object[] messageArguments)
        {
            return Prompt(stMessage, items, choice, defaultResult, out selection);
        }
        /// <inheritdoc />
        public PromptResult PromptWithDetails(string stMessage, PromptChoice choice, PromptResult defaultResult, string stStoreResultText, string stStoredResultKey, EventHandler detailsClickHandler, EventArgs detailsClickArgs, string stMessageKey, params object[] messageArguments)
        {
            return Prompt(stMessage, choice, defaultResult);
        }
        /// <inheritdoc />
        public int MultipleChoicePromptWithDetails(string stMessage, string[] options, int nInitialSelection, bool bCancellable, EventHandler detailsClickHandler, EventArgs detailsClickArgs, string stMessageKey, params object[] messageArguments)
        {
            // The message key and arguments are passed along, but MultipleChoicePrompt does not
            // use them either.
            return MultipleChoicePrompt(stMessage, options, nInitialSelection, bCancellable, stMessageKey, messageArguments);
        }
        #endregion
        #region IMessageService3
        /// <inheritdoc />
        public int MultipleChoicePrompt(string stMessage, string[] options, int nInitialSelection, bool bCancellable, string stMessageKey, params object[] messageArguments)
        {
            // Validation runs before the Silent check, so a null or single-option list throws even
            // in silent mode.
            if (options == null)
            {
                throw new ArgumentNullException(nameof(options));
            }
            if (options.Length < 2)
            {
                throw new ArgumentException("There must be at least two options.");
            }
            if (Silent)
            {
                // In silent mode nInitialSelection is returned as given, without being checked
                // against the range of options.
                return nInitialSelection;
            }
            Console.WriteLine(stMessage);
            // options[nInitialSelection] is read here, so on the interactive path the initial
            // selection must be a valid index.
            Console.WriteLine(Resources.MultipleChoicePromptHeader, options[nInitialSelection]);
            if (bCancellable)
            {
                Console.WriteLine(Resources.PromptCancelHeader);
            }
            for (int i = 0; i < options.Length; ++i)
            {
                // Options are numbered from zero, which matches the number the user is expected to
                // type.
                Console.WriteLine("{0}: {1}", i, options[i]);
            }
            while (true)
            {
                Console.Write("->");
                // Input is filtered with Char.IsNumber, and a null return is treated as cancel
                // only when bCancellable is true.
                string result = ConsoleUtils.ReadLine(bCancellable, Char.IsNumber, false, null);
                if (bCancellable && result == null)
                {
                    return -1;
                }
                else if (result != null && result.Length == 0)
                {
                    // Pressing Enter on an empty line accepts the initial selection.
                    return nInitialSelection;
                }
                else if (result != null && Int32.TryParse(result.Trim(), out int selection) && selection >= 0 && selection < options.Length)
                {
                    // Reached only when the trimmed text parses to an integer from 0 to
                    // options.Length - 1. With 3 options, typing 2 returns 2, while typing 3 falls
                    // through to the error message.
                    return selection;
                }
                else
                {
                    // Anything else, including a null result when the prompt is not cancellable,
                    // prints the rejected input and the highest valid index, and the loop then
                    // asks again.
                    Console.WriteLine(Resources.PromptInvalidInput, result, options.Length - 1);
                }
            }
        }
        /// <inheritdoc />
        public void Error(string stMessage, string stMessageKey, params object[] messageArguments)
        {
            Error(stMessage);
        }
        /// <inheritdoc />
        public void Warning(string stMessage, string stMessageKey, params object[] messageArguments)
        {
            Warning(stMessage);
        }
        /// <inheritdoc />
        public void Information(string stMessage, string stMessageKey, params object[] messageArguments)
        {
            Information(stMessage);
        }
        /// <inheritdoc />
        public PromptResult Prompt(string stMessage, PromptChoice choice, PromptResult defaultResult, string stMessageKey, params object[] messageArguments)
        {
            return Prompt(stMessage, choice, defaultResult);
        }
        /// <inheritdoc />
        public PromptResult Prompt(string stMessage, object[] items, PromptChoice choice, PromptResult defaultResult, out bool[] selection, string stMessageKey, params object[] messageArguments)
        {
            return Prompt(stMessage, items, choice, defaultResult, out selection);
        }
        /// <inheritdoc />
        public PromptResult Prompt(string stMessage, PromptChoice choice, PromptResult defaultResult, string stStoreResultText, string stStoredResultKey, string stMessageKey, params object[] messageArguments)
        {
            return Prompt(stMessage, choice, defaultResult);
        }
        /// <inheritdoc />
        public PromptResult Prompt(string stMessage, PromptChoice choice, PromptResult defaultResult, string stStoreResultText, string stStoredResultKey)
        {
            // Nothing is stored by this service, so the store text and key have no effect and
            // ResetStoredResult has nothing to clear.
            return Prompt(stMessage, choice, defaultResult);
        }
        /// <inheritdoc />
        public void ResetStoredResult(string stStoredResultKey)
        {
        }
        #endregion
        #region IMessageService2
        /// <inheritdoc />
        public void Error(string stMessage)
        {
            // All three levels write to standard error through a resource format string with the
            // message as its argument, which separates them from the prompt text written to
            // standard output.
            Console.Error.WriteLine(Resources.Error, stMessage);
        }
        /// <inheritdoc />
        public void Warning(string stMessage)
        {
            Console.Error.WriteLine(Resources.Warning, stMessage);
        }
        /// <inheritdoc />
        public void Information(string stMessage)
        {
            Console.Error.WriteLine(Resources.Inforrmation, stMessage);
        }
        /// <inheritdoc />
        public PromptResult Prompt(string stMessage, PromptChoice choice, PromptResult defaultResult)
        {
            // In silent mode defaultResult is returned as given, without checking that it belongs
            // to the choice.
            if (Silent)
            {
                return defaultResult;
            }

            switch (choice)
            {
                case PromptChoice.OK:
                    // The message goes through Information to standard error, then Enter is
                    // awaited and any typed text is discarded, so this case always returns OK.
                    Information(stMessage);
                    Console.WriteLine(Resources.EnterToContinue);
                    Console.ReadLine();
                    return PromptResult.OK;
                case PromptChoice.OKCancel:
                    // Each multi-answer choice becomes a zero-based numbered menu in the order the
                    // results are passed, so for YesNoCancel 0 is Yes, 1 is No and 2 is Cancel.
                    return PromptInternal(stMessage, defaultResult, PromptResult.OK, PromptResult.Cancel);
                case PromptChoice.YesNo:
                    return PromptInternal(stMessage, defaultResult, PromptResult.Yes, PromptResult.No);
                case PromptChoice.YesNoCancel:
                    return PromptInternal(stMessage, defaultResult, PromptResult.Yes, PromptResult.No, PromptResult.Cancel);
                case PromptChoice.RetryCancel:
                    return PromptInternal(stMessage, defaultResult, PromptResult.Retry, PromptResult.Cancel);
                case PromptChoice.AbortRetryIgnore:
                    return PromptInternal(stMessage, defaultResult, PromptResult.Abort, PromptResult.Retry, PromptResult.Ignore);
                default:
                    // A choice value without a case here throws ArgumentException.
                    throw new ArgumentException(nameof(choice));
            }
        }
        /// <inheritdoc />
        public PromptResult Prompt(string stMessage, object[] items, PromptChoice choice, PromptResult defaultResult, out bool[] selection)
        {
            // Null items throws before the Silent check.
            if (items == null)
            {
                throw new ArgumentNullException("options");
            }
            if (Silent)
            {
                // In silent mode every item comes back unselected, together with the default
                // result.
                selection = new bool[items.Length];
                return defaultResult;
            }

            selection = new bool[items.Length];

            // keys, options and results are parallel arrays: the first letter of keys[i] picks
            // results[i], and options holds the help text shown in the header.
            string[] keys, options;
            PromptResult[] results;
            switch (choice)
            {
                case PromptChoice.OK:
                    keys = new string[] { Resources.Key_OK };
                    options = new string[] { Resources.Help_OK };
                    results = new PromptResult[1];
                    break;
                case PromptChoice.OKCancel:
                    keys = new string[] { Resources.Key_OK, Resources.Key_Cancel };
                    options = new string[] { Resources.Help_OK, Resources.Help_Cancel };
                    results = new PromptResult[] { PromptResult.OK, PromptResult.Cancel };
                    break;
                case PromptChoice.RetryCancel:
                    keys = new string[] { Resources.Key_Retry, Resources.Key_Cancel };
                    options = new string[] { Resources.Help_Retry, Resources.Help_Cancel };
                    results = new PromptResult[] { PromptResult.Retry, PromptResult.Cancel };
                    break;
                case PromptChoice.YesNo:
                    keys = new string[] { Resources.Key_Yes, Resources.Key_No };
                    options = new string[] { Resources.Help_Yes, Resources.Help_No };
                    results = new PromptResult[] { PromptResult.Yes, PromptResult.No };
                    break;
                default:
                    throw new ArgumentException(nameof(choice));
            }
            // defaultResult must be one of this choice's results, otherwise ArgumentException is
            // thrown; for YesNo, passing Cancel throws.
            if (Array.IndexOf(results, defaultResult) == -1)
            {
                throw new ArgumentException(nameof(defaultResult));
            }
            // This is the width of the largest index in digits, at least 1. For example, 12 items
            // give ceil(log10 12) = 2, and 10 items give 1 because the indices run 0 to 9. Zero
            // items give 1, because Max(…, 1) avoids taking the log of zero.
            double numDigits = Math.Max(1.0, Math.Ceiling(Math.Log10(Math.Max(selection.Length, 1))));
            while (true)
            {
                // The whole menu is reprinted on each pass, so the marks on toggled items stay
                // current.
                Console.WriteLine(stMessage);
                if (results.Length == 1)
                {
                    Console.WriteLine(Resources.MultiSelectHeader, String.Join(" ", options), Localize(defaultResult));
                }
                else if (results.Length >= 2)
                {
                    // With two or more results the header names the default and an alternative.
                    // The alternative is results[0] if the default is results[1], otherwise
                    // results[1], so for YesNo with default No the alternative is Yes. The same
                    // rule picks the value returned on cancel below.
                    Console.WriteLine(Resources.MultiSelectHeaderCancellable, String.Join(" ", options), Localize(defaultResult), Localize(defaultResult == results[1] ? results[0] : results[1]));
                }

                for (int i = 0; i < items.Length; ++i)
                {
                    if (selection[i])
                    {
                        // Selected items are shown with asterisks around their index.
                        Console.WriteLine("*{0}*: {1}", i, items[i]);
                    }
                    else
                    {
                        Console.WriteLine(" {0} : {1}", i, items[i]);
                    }
                }
                Console.Write("->");
                // Cancel is allowed only when there are two or more results. The callback accepts
                // digits while the buffer is shorter than numDigits and ends input on a digit that
                // would exceed that width. A letter matching the first letter of a key, compared
                // case-insensitively, replaces the buffer with that result's enum name and ends
                // input.
                string result = ConsoleUtils.ReadLine(results.Length > 1, Char.IsDigit, false, (buffer, key) =>
                {
                    if (Char.IsDigit(key.KeyChar))
                    {
                        return buffer.Length < numDigits ? ConsoleUtils.ProcessState.AcceptAndDontProcess : ConsoleUtils.ProcessState.RejectAndEnd;
                    }
                    for (int i = 0; i < keys.Length; ++i)
                    {
                        if (Char.ToLower(keys[i][0]) == Char.ToLower(key.KeyChar))
                        {
                            buffer.Clear();
                            buffer.Append(results[i].ToString());
                            return ConsoleUtils.ProcessState.AcceptAndEnd;
                        }
                    }
                    // Any other key gets the same state as a digit accepted within the width
                    // limit.
                    return ConsoleUtils.ProcessState.AcceptAndDontProcess;
                });
                if (result == null)
                {
                    // A null result is treated as cancel and answered with the non-default result,
                    // chosen by the same rule as the header.
                    return defaultResult == results[1] ? results[0] : results[1];
                }
                else if (result.Length == 0)
                {
                    return defaultResult;
                }
                else if (Int32.TryParse(result, out int index))
                {
                    // A number toggles the item at that index and keeps the loop going, and an
                    // index past the end beeps. Int32.TryParse runs before Enum.TryParse, so
                    // numeric input is never read as an enum value.
                    if (index < selection.Length)
                    {
                        selection[index] = !selection[index];
                    }
                    else
                    {
                        Console.Beep();
                    }
                }
                else if (Enum.TryParse(result, out PromptResult enumResult))
                {
                    // A matching key press left the enum name in the buffer, and it parses back
                    // here to the corresponding PromptResult.
                    return enumResult;
                }
                else
                {
                    // Unparsable text beeps, and the menu is shown again.
                    Console.Beep();
                }
            }
        }
        #endregion
        /// <summary>
        /// Builds a numbered menu from the localized names of choices and maps the chosen index
        /// back to a PromptResult. It is called only from Prompt after the Silent check and with
        /// bCancellable false, so -1 is never returned for cancel.
        /// </summary>
        private PromptResult PromptInternal(string stMessage, PromptResult defaultResult, params PromptResult[] choices)
        {
            string[] choiceStrings = Array.ConvertAll(choices, r => Localize(r));
            // If defaultResult is not among choices this is -1, and MultipleChoicePrompt then
            // throws when it reads that option for its header.
            int defaultSelection = Array.IndexOf(choices, defaultResult);
            int selection = MultipleChoicePrompt(stMessage, choiceStrings, defaultSelection, false, string.Empty);
            return choices[selection];
        }

        /// <summary>
        /// Maps each result to its resource text for use in menus and headers; a value without a
        /// case throws ArgumentException.
        /// </summary>
        private string Localize(PromptResult result)
        {
            switch (result)
            {
                case PromptResult.OK:
                    return Resources.Option_OK;
                case PromptResult.Abort:
                    return Resources.Option_Abort;
                case PromptResult.Cancel:
                    return Resources.Option_Cancel;
                case PromptResult.Ignore:
                    return Resources.Option_Ignore;
                case PromptResult.No:
                    return Resources.Option_No;
                case PromptResult.Retry:
                    return Resources.Option_Retry;
                case PromptResult.Yes:
                    return Resources.Option_Yes;
                default:
                    throw new ArgumentException(nameof(result));
            }
        }
    }
}
