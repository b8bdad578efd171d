/*
 * Does arithmetic and display formatting on non-negative whole numbers kept as strings of decimal
 * digits. longadd and longsub work digit by digit on the strings. TwoMultiply parses to BigInteger
 * and also accepts one decimal point per operand. The list helpers fold a list through longadd or
 * TwoMultiply, and GetValue shortens a digit string for display with one unit letter per three
 * digits.
 */
using System.Collections.Generic;
using System.Numerics;
using System.Text;
using UnityEngine;
using System;

public class MoneyTools
{
    /// <summary>
    /// 转换金币数量表现
    /// </summary>
    /// <param name="value">数值</param>
    /// <returns>转换文字</returns>
    public static string GetValue(string value)
    {
      

        // Any minus sign, such as one from a negative longsub result, is shown as "0".
        if (value.Contains("-"))
        {
            return "0";
        }
        // The length is used as the digit count, so the input is expected without a sign, a
        // decimal point or leading zeros.
        int length = value.Length;//数值的位数（整数值）
        int intlength = 3; // 整数保留位数
        int floatlength = 2;//小数保留位数

        //  999
        if (length <= intlength)//当位数小于等于3时，不需要进位
        {
            // Up to three digits are shown as given, for example "999".
            return value;
        }
        //  1000
        else if (length > 3 && length <= 6)//当位数小于等于6时并且大于3时（1000 - 999,999区间）以K为单位计算
        {
            // Each band keeps every digit above the unit plus the next two as decimals, truncating
            // rather than rounding. "12345" has length 5 and idex 2, so uvalue is "1234" and the
            // result is "12.34k"; "1000" gives "1.00k".
            int idex = length - 3;
            string uvalue = value.Substring(0, idex + floatlength);//截取字符串
            string ivalue = uvalue.Substring(0, idex);//取出整数值
            string jvalue = uvalue.Substring(idex, floatlength);//取出小数值
            return ivalue + "." + jvalue + "k";//合并字符串
        }
        //  100,000
        else if (length > 6 && length <= 9)
        {
            // The same split is applied with six digits per unit, so "1234567" gives "1.23m".
            int idex = length - 6;
            string uvalue = value.Substring(0, idex + floatlength);
            string ivalue = uvalue.Substring(0, idex);
            string jvalue = uvalue.Substring(idex, floatlength);
            return ivalue + "." + jvalue + "m";
        }
        //  100,000,000
        else if (length > 9 && length <= 12)
        {
            int idex = length - 9;
            string uvalue = value.Substring(0, idex + floatlength);
            string ivalue = uvalue.Substring(0, idex);
            string jvalue = uvalue.Substring(idex, floatlength);
            return ivalue + "." + jvalue + "b";
        }
        //  100,000,000,000
        else if (length > 12 && length <= 15)
        {
            int idex = length - 12;
            string uvalue = value.Substring(0, idex + floatlength);
            string ivalue = uvalue.Substring(0, idex);
            string jvalue = uvalue.Substring(idex, floatlength);
            return ivalue + "." + jvalue + "t";
        }
        //  100,000,000,000,000
        else if (length > 15 && length <= 18)
        {
            int idex = length - 15;
            string uvalue = value.Substring(0, idex + floatlength);
            string ivalue = uvalue.Substring(0, idex);
            string jvalue = uvalue.Substring(idex, floatlength);
            return ivalue + "." + jvalue + "q";
        }
        //  100,000,000,000,000,000
        else if (length > 18 && length <= 21)
        {
            int idex = length - 18;
            string uvalue = value.Substring(0, idex + floatlength);
            string ivalue = uvalue.Substring(0, idex);
            string jvalue = uvalue.Substring(idex, floatlength);
            return ivalue + "." + jvalue + "Q";
        }
        //  100,000,000,000,000,000,000
        else if (length > 21 && length <= 24)
        {
            int idex = length - 21;
            string uvalue = value.Substring(0, idex + floatlength);
            string ivalue = uvalue.Substring(0, idex);
            string jvalue = uvalue.Substring(idex, floatlength);
            return ivalue + "." + jvalue + "s";
        }
        //  100,000,000,000,000,000,000,000
        else if (length > 24 && length <= 27)
        {
            int idex = length - 24;
            string uvalue = value.Substring(0, idex + floatlength);
            string ivalue = uvalue.Substring(0, idex);
            string jvalue = uvalue.Substring(idex, floatlength);
            return ivalue + "." + jvalue + "S";
        }
        else
        {
            // Past 27 digits there is no unit letter, and an empty string is returned.
            return "";
        }
    }

    /// <summary>
    ///大数相加
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static string longadd(string a, string b)
    {
        // Works like pencil addition. The shorter string is left-padded with zeros, digits are
        // added from right to left with a carry, and the collected digits are reversed at the end.
        int lena = a.Length;
        int lenb = b.Length;
        int max;
        int min; //分别记录a，b，max记录较大者，MIN记录较小者
        if (lena > lenb)
        {
            max = lena;
            min = lenb;
        }
        else
        {
            max = lenb;
            min = lena;
        }

        StringBuilder c = new StringBuilder();
        //将字符串补齐，在小数后补0，保持两个小数长度一样
        for (int i = 0; i < max - min; i++)
        {
            c.Append("0");
        }
        // The zeros go in front of the shorter number so the units digits line up; when both
        // lengths are equal, nothing is added.
        if (lena == min)
        { //保证对短的小数字符串补0
            a = c.Append(a).ToString();
        }
        else
        {
            b = c.Append(b).ToString();
        }

        c = new StringBuilder();
        int overflow, result, ade, bde;
        overflow = 0;//overflow为向高位进位的数,一次运算之后要变为0
        char[] aa = a.ToCharArray();
        char[] bb = b.ToCharArray();
        for (int ide = max - 1; ide >= 0; ide--)
        {
            //aa[de]与bb[de]是字符形式， 为了程序安全，使用str = char.ToString();将其进行转换，然后使用int.Parse（str）转换为数字。
            ade = int.Parse(aa[ide].ToString());


            // Both characters must be digits 0-9; anything else, such as a sign or a point, makes
            // int.Parse throw.
            bde = int.Parse(bb[ide].ToString());

            result = ade + bde + overflow;
            overflow = result / 10; //一次加法运算之后结果如果需要进位则overflow = 1否则overflow = 0
            result = result % 10; //result求个位的时候应该为0-9
            c.Append(result);
        }

        if (overflow == 1)
        { //如果运算最后overflow为1，(例：97+88，加出来为185，overflow要变为1，而后面result只要求到85)，那么此时c还应该加上overflow的值
            c.Append(overflow);
        }
        char[] n = c.ToString().ToCharArray();
        StringBuilder result1 = new StringBuilder();
        // c holds the digits lowest first, so 97+88 leaves "581" and is read backwards here.
        for (int i = n.Length - 1; i > -1; i--)//i=n.length()-1
        {
            result1.Append(n[i]);//转成字符之间再进行倒序运算
        }

        return result1.ToString();//返回类型为string
    }
    /// <summary>
    /// 大数相减
    /// </summary>
    /// <param name="str1"></param>
    /// <param name="str2"></param>
    /// <returns></returns>
    public static string longsub(string str1, string str2)
    {
        // Subtracts whole non-negative digit strings. The larger operand goes on top, digits are
        // subtracted from right to left with borrowing, and a minus sign is added when the
        // operands were swapped.
        string str = "";
        int i;
        int j = 1;//用于记录运算结果正负的变量，j=1，结果为正；j = -1，结果为负
        bool b_m = false;

        //确保str1大于str2
        if (str1.Length == str2.Length)
        {
            // With equal lengths, the first differing digit decides: "123" against "129" sets b_m
            // at the third digit, so the result will be negative.
            for (int idex = 0; idex < str1.Length; idex++)
            {
                char ca = str1[idex];
                char cb = str2[idex];
                // These parses only check that the characters are digits, and they throw
                // otherwise.
                int.Parse(ca.ToString());
                int.Parse(cb.ToString());
                if (ca < cb)
                {
                    b_m = true;
                    break;
                }
                if (ca != cb)
                {
                    break;
                }


            }

        }
        if (str1.Length < str2.Length) //当str1长度小于str2时，交换str1、str2
        {
            b_m = true;
        }

        if (b_m)										//如果出现左字符中小于右字符出现，那么交换str1、str2
        {

            j = -1;									//这种情况下运算的结果为负，所以j=-1；
            string mid = str1;
            str1 = str2;
            str2 = mid;



        }
        //当str1 等于str2的时候，直接返回0
        if (str1 == str2)
        {
            return "0";
        }

        char[] s1 = str1.ToCharArray();											//将str1、str2转换为charac【】
        char[] s2 = str2.ToCharArray();

        // l is the length gap, so s2[i] lines up with s1[i + l]; for "100" minus "7", l is 2.
        int l = str1.Length - str2.Length;//l为确保str1能减掉str2

        for (i = str2.Length - 1; i >= 0; i--)								//确保str2应该最后一位开始减，i为下标
        {

            int var_m = int.Parse(s1[i + l].ToString());											//将char ca -> String -> int var_ca;
            int var_n = int.Parse(s2[i].ToString());											//将char cb -> String -> int var_cb;
            if (var_m < var_n)								    					//如果前数小于后数借位
            {

                // A borrow walks left over zeros, turning each one into '9', and lowers the first
                // nonzero digit by one. For "100" minus "7", s1 becomes "090" and str gets 10 - 7
                // = 3.
                int j1 = 1;
                while (s1[i + l - j1] == '0')
                {
                    s1[i + l - j1] = '9';
                    j1++;
                }

                char se1 = s1[i + l - j1];
                string aa = int.Parse(se1.ToString()) - 1 + "";
                char[] ch_t = aa.ToCharArray();
                s1[i + l - j1] = ch_t[0];

                var_m = var_m + 10;
                str = (var_m - var_n).ToString() + str;

            }
            else
            {
                str = (var_m - var_n).ToString() + str;
            }
        }
        // The leftover high digits of s1, already lowered by any borrow, go in front, so "9" and
        // "0" make "093".
        for (i = l - 1; i >= 0; i--)								//把第二个数多余部分加入字符串
        {

            str = s1[i].ToString() + str;

        }

        // Leading zeros are stripped here, turning "093" into "93"; the loop's work is done in its
        // header, so the body is empty.
        for (; str.Length > 0 && str[0] == '0'; str = str.Remove(0, 1))			//把结果为0开头的多余删除
        {
            ;
        }

        if (j == -1)												//输出结果，如果j为-1，则结果添加一个负号
        {
            str = "-" + str;
        }

        return str;
    }
    /// <summary>
    /// 两个数相乘
    /// </summary>
    /// <param name="s1"></param>
    /// <param name="s2"></param>
    /// <returns></returns>
    public static string TwoMultiply(string s1, string s2)
    {
        // Each operand may hold a decimal point. The point is removed and the number of digits
        // after it is recorded; the product of the two BigIntegers is then divided by 10 to the
        // total of those counts and truncated toward zero. For example, "1.5" times "20" is 15 *
        // 20 / 10 = 30, and "1.25" times "3" is 375 / 100 = 3.
        bool b1 = false;
        for (int i = 0; i < s1.Length; i++)
        {
            if (s1[i] == '.')
            {
                b1 = true;
            }
        }
        string s11;
        string s12;
        int integer1 = 0;
        BigInteger value1;
        if (b1)
        {
            // Only my1[0] and my1[1] are used, so any text after a second point is dropped.
            string[] my1 = s1.Split('.');
            s11 = my1[0];
            s12 = my1[1];
            string str = s11 + s12;
            integer1 = s12.Length;
            value1 = BigInteger.Parse(str);
        }
        else
        {
            value1 = BigInteger.Parse(s1);
        }

        bool b2 = false;
        for (int i = 0; i < s2.Length; i++)
        {
            if (s2[i] == '.')
            {
                b2 = true;
            }
        }
        string s21;
        string s22;
        int integer2 = 0;
        BigInteger value2;
        if (b2)
        {
            string[] my2 = s2.Split('.');
            s21 = my2[0];
            s22 = my2[1];
            string str = s21 + s22;
            integer2 = s22.Length;
            value2 = BigInteger.Parse(str);
        }
        else
        {
            value2 = BigInteger.Parse(s2);
        }
        // Undoes both operands' decimal places; when neither operand has a point, the divisor is
        // 10^0 = 1.
        BigInteger d = value1 * value2 / (int)Mathf.Pow(10f, integer1 + integer2);
        return d.ToString();
    }
    /// <summary>
    /// 几个大自然数相乘
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string ListMultiply(List<string> str)
    {
        // Starts from "1", so an empty list yields "1"; each step drops any fraction, as
        // TwoMultiply does.
        string ss = "1";
        for (int i = 0; i < str.Count; i++)
        {
            ss = TwoMultiply(ss, str[i]);
        }
        return ss;
    }
    /// <summary>
    /// 几个大自然数相加
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string ListLongadd(List<string> str)
    {
        // Starts from "0", so an empty list yields "0"; every entry must be a plain digit string
        // for longadd.
        string ss = "0";
        for (int i = 0; i < str.Count; i++)
        {
            ss = longadd(ss, str[i]);
        }
        return ss;
    }

}
