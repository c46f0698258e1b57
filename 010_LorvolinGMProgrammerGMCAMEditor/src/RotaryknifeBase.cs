/*
 * Checks whether a profile value set satisfies each item's range expression. Subclasses supply
 * parallel per-item arrays (names, single-letter identifiers in ItemNumber, units, range text) and
 * the current values in Profiledatas, whose positions must match ItemNumber. CheckRange picks one
 * range string by index and hands it to Parserange. Parserange strips parentheses and spaces,
 * splits recursively on && and ||, and evaluates comparison chains. GetValue evaluates each side
 * of a comparison, resolving identifiers to Profiledatas entries and numeric literals through
 * TryParse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Controls;
using _3S.ElreVia;

namespace Lorvolin.GMProgrammer.GMCAMEditor
{
    public abstract class RotaryknifeBase
    {
        /// <summary>
        /// GetValue finds a letter's position in this array and reads Profiledatas at that same
        /// position, so both collections must keep the same order and length.
        /// </summary>
        public abstract string[] ItemName { get; }
        public abstract string[] ItemNumber { get; }
        public abstract string[] ItemUnit { get; }
        public abstract string[] ItemRange { get; }
        public abstract string[] ItemRangeForShowing { get; }
        public abstract string[] ItemContent { get; }
        public abstract string[] ProfileDataTypes { get; }
        public abstract List<double> Profiledatas { get; set; }
        /// <summary>
        /// Returns false for an index outside ItemRange without parsing anything; otherwise returns
        /// the result of evaluating ItemRange[indexofvalue] against the current Profiledatas.
        /// </summary>
        public bool CheckRange(int indexofvalue)
        {
            bool flag = false;
            if (indexofvalue > ItemRange.Length - 1 || indexofvalue < 0)
            {
                return flag;
            }
            else
            {
                var str = ItemRange[indexofvalue];

            flag = Parserange(str);
            return flag;

            }
            
        }
        /// <summary>
        /// Strings without a dot go to double.Parse; strings with a dot go to the IEC converter's
        /// GetReal, and its result is cast to double. Any exception, including an empty string,
        /// yields false with value 0.
        /// </summary>
        private bool TryParse(string str,out double value)
        {
            try
            {
                IConverterFromIEC converter = APEnvironment.LanguageModelMgr.GetConverterFromIEC();
                if(str.IndexOf('.')==-1)
                {
                    value = double.Parse(str.ToString());
                }
                else
                {
                    converter.GetReal(str,out object valueobject,out TypeClass typeclass );
                    value = (double)valueobject;
                }
                return true;
            }
            catch
            {
                value = 0;
                return false;
            }
        }
        /// <summary>
        /// Parentheses are removed rather than honoured, so grouping has no effect. Because
        /// &amp;&amp; is split before ||, "A&lt;5||B&lt;3&amp;&amp;C&gt;1" becomes "A&lt;5||B&lt;3"
        /// AND "C&gt;1", and the first piece then recurses into the || branch.
        /// </summary>
        private bool Parserange(string str)
        {
            bool flag=false;
            str = Regex.Replace(str, @"\(", string.Empty);
            str = Regex.Replace(str, @"\)", string.Empty);
            str = Regex.Replace(str, @" ", string.Empty);
            str=str.Trim();
            // Conjunction: flag starts true and each piece is ANDed in, so every piece must hold.
            string[] items1 = str.Split(new string[] { "&&" }, StringSplitOptions.RemoveEmptyEntries);
            if (items1.Length > 1)
            {
                flag = true;
                for (int i = 0; i < items1.Length; i++)
                {
                    flag &= Parserange(items1[i]);
                }
                return flag;
            }
            // Disjunction: flag starts false and is ORed, so a single true piece is enough.
            string[] items2 = str.Split(new string[] { "||" }, StringSplitOptions.RemoveEmptyEntries);
            if (items2.Length > 1)
            {
                flag = false;
                for (int i = 0; i < items2.Length; i++)
                {
                    flag |= Parserange(items2[i]);
                }
                return flag;
            }
            // Every "<=" also contains '<', so items4 is consulted only when no "<=" is present.
            string[] items3 = str.Split(new string[] { "<=" }, StringSplitOptions.RemoveEmptyEntries);
            string[] items4 = str.Split(new char[]{'<'});
            if (items3.Length > 1)
            {
                flag = true;
                // Two parts means a single "<=". Example: "0<=A<100" splits into ["0","A<100"];
                // the second part holds '<', so the checks are 0<=A and A<100.
                if (items3.Length == 2)
                {
                    if (items3[0].Contains("<"))
                    {
                        flag &= GetValue(items3[0].Split(new char[] { '<' })[0]) < GetValue(items3[0].Split(new char[] { '<' })[1]);
                        flag &= GetValue(items3[0].Split(new char[] { '<' })[1]) <= GetValue(items3[1]);
                    }
                    else if (items3[1].Contains("<"))
                    {
                        flag &= GetValue(items3[0]) <= GetValue(items3[1].Split(new char[] { '<' })[0]);
                        flag &= GetValue(items3[1].Split(new char[] { '<' })[0]) < GetValue(items3[1].Split(new char[] { '<' })[1]);

                    }
                    else
                    {
                        flag = GetValue(items3[0]) <= GetValue(items3[1]);
                    }
                }
                // Three parts means the chain a<=b<=c, with both comparisons required.
                if (items3.Length == 3)
                {
                    flag &= GetValue(items3[0]) <= GetValue(items3[1]);
                    flag &= GetValue(items3[1]) <= GetValue(items3[2]);
                }
            }
            else if (items4.Length>1)
            {
                // Strict chains: two parts give a<b, and three parts give a<b<c.
                flag = true;
                if (items4.Length == 2)
                {
                    flag = GetValue(items4[0]) < GetValue(items4[1]);
                }
                if (items4.Length == 3)
                {
                    flag &= GetValue(items4[0]) < GetValue(items4[1]);
                    flag &= GetValue(items4[1]) < GetValue(items4[2]);
                }
            }
            // This greater-than block mirrors the less-than block. When it matches, it assigns
            // flag afresh rather than combining with the earlier result.
            string[] items5 = str.Split(new string[] { ">=" }, StringSplitOptions.RemoveEmptyEntries);
            string[] items6 = str.Split(new char[] { '>' });
            if (items5.Length > 1)
            {
                flag = true;
                if (items5.Length == 2)
                {
                    if (items5[0].Contains(">"))
                    {
                        flag &= GetValue(items5[0].Split(new char[] { '>' })[0]) > GetValue(items5[0].Split(new char[] { '>' })[1]);
                        flag &= GetValue(items5[0].Split(new char[] { '>' })[1]) >= GetValue(items5[1]);
                    }
                    else if (items5[1].Contains(">"))
                    {
                        flag &= GetValue(items5[0]) >= GetValue(items5[1].Split(new char[] { '>' })[0]);
                        flag &= GetValue(items5[1].Split(new char[] { '>' })[0]) > GetValue(items5[1].Split(new char[] { '>' })[1]);
                    }
                    else
                    {
                        flag = GetValue(items5[0]) >= GetValue(items5[1]);
                    }
                }
                if (items5.Length == 3)
                {
                    flag &= GetValue(items5[0]) >= GetValue(items5[1]);
                    flag &= GetValue(items5[1]) >= GetValue(items5[2]);
                }
            }
            else if (items6.Length > 1)
            {
                flag = true;
                if (items6.Length == 2)
                {
                    flag = GetValue(items6[0]) > GetValue(items6[1]);
                }
                if (items6.Length == 3)
                {
                    flag &= GetValue(items6[0]) > GetValue(items6[1]);
                    flag &= GetValue(items6[1]) > GetValue(items6[2]);
                }
            }
            // The two sides are compared for exact double equality. When this operator is found,
            // flag is reset and takes this result.
            string[] items7 = str.Split(new string[] { "!=" }, StringSplitOptions.RemoveEmptyEntries);
            if (items7.Length > 1)
            {
                flag = true;
                if (items7.Length == 2)
                {
                    flag &= !(GetValue(items7[0]) == GetValue(items7[1]));
                }
            }
            // If no operator matched, flag is still false, so a bare value or an unrecognised
            // expression fails the check.
            return flag;
        }
        /// <summary>
        /// Each operator section (+, -, *, ^, /, %) splits the whole string and, if it matches,
        /// recomputes value. An operand that is a single letter is looked up through ItemNumber; a
        /// letter not found there gives index -1, and the list indexer throws. Any other operand is
        /// parsed, and a parse failure counts as 0.
        /// </summary>
        private double GetValue(string v)
        {
            double value = 0;
                v.Replace(" ",string.Empty);
                    int index;
                // Sum of all parts. For example, "A+5" with A=10 gives 15.
                string[] items1 = v.Split(new char[] { '+' });
                    if (items1.Length > 1)
                    {
                        foreach (var item in items1)
                        {
                            double addend;
                            if (item.Length == 1 && char.IsLetter(item[0]))
                            {
                                index = ItemNumber.ToList().IndexOf(item);
                                addend = Profiledatas[index];
                            }
                            else if (TryParse(item, out addend)) { }
                            value += addend;
                        }
                    }
                    // The first part is added and the rest are subtracted: "10-A-2" with A=3 gives
                    // 5. A leading minus, as in "-5", leaves an empty first part worth 0, giving
                    // -5.
                    string[] items2 = v.Split(new char[] { '-' });
                    if (items2.Length > 1)
                    {
                        bool first = true;
                        foreach (var item in items2)
                        {
                            double subtrahend;
                            if (item.Length == 1 && char.IsLetter(item[0]))
                            {
                                index = ItemNumber.ToList().IndexOf(item);
                                subtrahend = Profiledatas[index];
                            }
                            else if (TryParse(item, out subtrahend)) { }
                            if (first)
                                value += subtrahend;
                            else
                                value -= subtrahend;
                            first = false;
                        }
                    }
                    string[] items3 = v.Split(new char[] { '*' });
                    double value2 = 1;
                    if (items3.Length > 1)
                    {
                        // value is reset to 1 so the product does not include anything computed
                        // above.
                        value = 1;
                        foreach (var item in items3)
                        {

                            if (item.Length == 1 && char.IsLetter(item[0]))
                            {
                                index = ItemNumber.ToList().IndexOf(item);
                                value2 = Profiledatas[index];
                            }
                            else if (TryParse(item, out value2)) { }
                            value *= value2;
                        }
                    }
                    // The first part is the base and the last part overrides the exponent: "2^3"
                    // gives 8.
                    string[] items4 = v.Split(new char[] { '^' });
                    double value3 = 0;
                    double value4 = 1;
                    if (items4.Length>1)
                    {
                        for (int i = 0; i < items4.Length; i++)
                        {
                            double value5 = 1;
                            if (items4[i].Length == 1 && char.IsLetter(items4[i][0]))
                            {
                                index = ItemNumber.ToList().IndexOf(items4[i]);
                                value5 = Profiledatas[index];
                            }
                            else if(TryParse(items4[i],out value5)){ }
                            if (i == 0)
                            {
                                value3 = value5;
                            }
                            else
                            {
                                value4 = value5;
                            }
                        }
                        value=Math.Pow(value3,value4);
                    }
            string[] items5 = v.Split(new char[] { '/' });
            double value6 = 0;
            double value7 = 1;
            if (items5.Length > 1)
            {
                for (int i = 0; i < items5.Length ; i++)
                {
                    double value8 = 1;
                    if (items5[i].Length == 1 && char.IsLetter(items5[i][0]))
                    {
                        index = ItemNumber.ToList().IndexOf(items5[i]);
                        value8 = Profiledatas[index];
                    }
                    else if (TryParse(items5[i], out value8)) { }
                    if (i == 0)
                    {
                        value6 = value8;
                    }
                    else
                    {
                        // A zero divisor is replaced by 1, so "A/0" returns A instead of infinity.
                        value7 = value8 == 0?1:value8;
                    }
                }
                value = value6/value7;
            }
            // Parsed literals are divided by 100 and all parts are multiplied, while letter
            // operands are used as is: "50%A" with A=8 gives 0.5*8=4.
            string[] items6 = v.Split(new char[] { '%' });
                double value9 = 1;
                if (items6.Length > 1)
                {
                    value = 1;
                    foreach (var item in items6)
                    {

                        if (item.Length == 1 && char.IsLetter(item[0]))
                        {
                            index = ItemNumber.ToList().IndexOf(item);
                            value9 = Profiledatas[index];
                        }
                        else if (TryParse(item, out value9))
                        {
                            value9 /= 100;
                        }
                        value *= value9;
                    }
                }
            // With no operator, the string is parsed as a number. Otherwise it is looked up whole
            // in ItemNumber, so names of any length resolve here. An empty string reaches v[0] and
            // throws.
            if(items1.Length<=1 && items2.Length<=1&& items3.Length<=1&&items4.Length<=1&&items5.Length<=1&&items6.Length <= 1)
            {
                if(TryParse(v,out value))
                return value;
                else
                {
                    if (char.IsLetter(v[0]))
                    {
                        index = ItemNumber.ToList().IndexOf(v);
                        value = Profiledatas[index];
                    }
                    return value;
                }
            }
            else 
            return value;
            

        }
    }
}
