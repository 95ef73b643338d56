/*
 * Does arithmetic and formatting on large whole numbers held as decimal-digit strings. Most
 * methods keep only the leading digits of a long value as a float or double, compute on those and
 * pad zeros back on, so results are approximate past that precision. PriceConverter shortens a
 * number to a group, two decimals and a unit suffix. While test_ is set, Update runs StrMultiplier
 * on the inspector fields.
 */
using UnityEngine;

public class PriceHandler : MonoBehaviour
{
    public double billion_;
    public bool test_;

    public string value1;
    public string value2;
    public string result;
    public float valueF;

    /// <summary>
    /// Indexed by the group count (length - 1) / 3. The first two entries are empty because
    /// PriceConverter adds a suffix only when that count is above 1, so numbers under a million
    /// print in full.
    /// </summary>
    public static string[] unitsNames = new string[] { "", "", "M", "B", "T", "q", "Q", "s", "S", "o", "N", "d", "Ud", "D", "td", "qd", "Qd", "sd", "Sd" };    
    // Update is called once per frame
    void Update()
    {
        
        // While test_ is ticked in the inspector, each frame multiplies value1 by value2 into
        // result and logs.
        if(test_)
        {
            Debug.Log("Test");
            result = StrMultiplier(value1, value2);            
        }
    }

    public static string PriceConverter(string price)
    {
        // t counts the groups of three after the first; for example "1234567" has t = 2 and prints
        // "1.23M", and "12345678" prints "12.34M".
        int t = (price.Length - 1) / 3;

        if (t > 1)
        {
            return price.Substring(0, 1 + (price.Length - 1) % 3) + "." + price.Substring(1 + (price.Length - 1) % 3, 2) + unitsNames[t];
        }

        return price;            
    }

    /// <summary>
    /// Short values are multiplied directly and truncated. Long values are cut to the leading
    /// group and two more digits, multiplied, and padded back with zeros; for example, "1234567" * 2
    /// gives 2.46, so "2460000".
    /// </summary>
    public static string priceMultiplier(string value , float mul)
    {
        if (mul == 0)
        {
            return "0";
        }
        int i;
        int j = 0;
        string result_ = string.Empty;

        i = (value.Length - 1) / 3;
        if (i > 1)
        {
            result_ = value.Substring(0, 1 + (value.Length - 1) % 3) + "." + value.Substring(1 + (value.Length - 1) % 3, 2);
            result_ = (float.Parse(result_) * mul).ToString();
            // nums_[0], the integer part of the raw product, sets the width the zeros are padded
            // to below.
            string[] nums_ = result_.Split('.');
            if(float.Parse(result_) > 1)
            {
                // The product keeps its two decimals: 2.46 gives "246" and two fewer zeros.
                result_ = ((long)((decimal)float.Parse(result_) * 100)).ToString();
                result_ = result_.PadRight(nums_[0].Length + ((i * 3) - j), '0');
            }
            else if(float.Parse(result_) > 0)
            {
                // A product between 0 and 1 is scaled up by ten until it reaches 1, keeps the two
                // digits after its first, and j removes that many zeros. For example, "1800001" * 0.01
                // gives 1.80 and j = 2, so "18000".
                decimal d_ = (decimal)float.Parse(result_);
                while (d_ < 1)
                {
                    d_ = d_ * 10;
                    j++;
                }
                result_ = ((long)(d_ * 100)).ToString();
                result_ = result_.PadRight(nums_[0].Length + ((i * 3) - j), '0');


            }
            else
            {
                result_ = "0";
            }

            result_ = result_.PadRight(nums_[0].Length + ((i * 3) - j), '0');
        }
        else
        {
            // Values of up to six digits are multiplied directly, any product below 1 is raised to
            // 1, and the fraction is dropped; for example "50" * 0.01 gives "1" and "7" * 1.5
            // gives "10".
            double x = float.Parse(value) * mul;
            if(x < 1)
            {
                x = 1;
            }
            result_ = x.ToString();
            string[] nums_ = result_.Split('.');
            result_ = nums_[0];
        }

        return result_;
    }

    /// <summary>
    /// Turns mul into a float (the leading group and two more digits when long) and pads the
    /// product with zeros for mul's dropped groups. For example, "2" * "3000000" gives "6" plus six zeros.
    /// </summary>
    public static string StrMultiplier(string value , string mul)
    {        
        int i;        
        string result_ = string.Empty;

        i = (mul.Length - 1) / 3;
        if (i > 1)
        {
            result_ = mul.Substring(0, 1 + (mul.Length - 1) % 3) + "." + mul.Substring(1 + (mul.Length - 1) % 3, 2);
            // The reduced mul may carry a fraction, which priceMultiplier applies to value; the i
            // groups removed from mul come back as zeros.
            result_ = PriceHandler.priceMultiplier(value, float.Parse(result_));
            string[] nums_ = result_.Split('.');

            result_ = nums_[0];
            result_ = result_.PadRight(nums_[0].Length + ((i * 3)), '0');
            
        }
        else
        {
            result_ = PriceHandler.priceMultiplier(value , float.Parse(mul) );
            string[] nums_ = result_.Split('.');
            result_ = nums_[0];
        }                
        
        return result_;
    }

    public static string priceDivider(string value, string divider)
    {
        // Keeps at most 8 leading digits of value and 7 of divider, divides those, truncates the
        // fraction and pads zeros for the difference in dropped digits. For example, "123456789" /
        // "3" becomes 12345678 / 3 = 4115226, and one zero gives "41152260".
        int i , j;
        
        string temp1_ = value;
        string temp2_ = divider;
        string result_ = string.Empty;


        
        i = 0;
        j = 0;

        if (value.Length > 8)
        {
            temp1_ = value.Substring(0, 8);
            i = value.Length - 8;
        }

        

        if(divider.Length > 7)
        {
            temp2_ = divider.Substring(0, 7);
            j = divider.Length - 7;
        }

        result_ = ((double.Parse(temp1_)) / (double.Parse(temp2_))).ToString();

        string[] nums_ = result_.Split('.');
        result_ = nums_[0];
        result_ = result_.PadRight(nums_[0].Length + (i - j), '0');
        return result_;
    }

    public static bool IsPriceGreater(string firsttvalue , string secondValue)
    {
        // Decides by length first, which assumes no leading zeros. For equal lengths of seven or
        // more digits only the first six digits are compared, so values that differ later count as
        // equal and return false; shorter values are parsed whole.
        if(firsttvalue.Length > secondValue.Length)
        {
            return true;
        }
        else if(firsttvalue.Length < secondValue.Length)
        {
            return false;
        }
        else
        {
            int i;
            i = (secondValue.Length - 1) / 3;
            if(i > 1)
            {
                if(int.Parse(firsttvalue.Substring(0, 6)) > int.Parse( secondValue.Substring(0, 6)) )
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                if(int.Parse(firsttvalue) > int.Parse(secondValue))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }        
    }

    public static bool IsPriceLess(string firsttvalue, string secondValue)
    {
        // Mirrors IsPriceGreater with the same length-first rule and six-digit limit, so equal
        // inputs return false from both.
        if (firsttvalue.Length < secondValue.Length)
        {
            return true;
        }
        else if (firsttvalue.Length > secondValue.Length)
        {
            return false;
        }
        else
        {
            int i;
            i = (secondValue.Length - 1) / 3;
            if (i > 1)
            {
                if (int.Parse(firsttvalue.Substring(0, 6)) < int.Parse(secondValue.Substring(0, 6)))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                if (int.Parse(firsttvalue) < int.Parse(secondValue))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
    }
    public static string SubtractNumbers(string firsttvalue, string secondValue)
    {
        string result_;
        
        // First values under seven digits are subtracted directly as floats, and the result can be
        // negative.
        if (firsttvalue.Length < 7)
        {
            result_ = (float.Parse(firsttvalue) - float.Parse(secondValue)).ToString();
            return result_;
        }
        else if (firsttvalue.Length - secondValue.Length >= 7)
        {
            return firsttvalue;
        }
        else
        {
            // Otherwise the first seven digits of the first value meet the matching leading digits
            // of the second; for example "12345678" - "100" is 1234567 - 10 = 1234557, padded with
            // one zero to "12345570".
            result_ = (double.Parse(firsttvalue.Substring(0, 7)) - double.Parse(secondValue.Substring(0, secondValue.Length - (firsttvalue.Length - 7)))).ToString();

            if (double.Parse(result_) > 0)
            {
                

                result_ = result_.PadRight(result_.Length + firsttvalue.Length - 7, '0');
                
            }

            return result_;
        }

    }

    public static float GetFillAmmount(string firsttvalue , string secondValue)
    {
        // Returns roughly secondValue / firsttvalue, or 1 once the second is longer; for example
        // "3" and "1" give about 0.33.
        if(secondValue.Length > firsttvalue.Length)
        {
            return 1;
        }
        else
        {
            float result_;
            if(firsttvalue.Length <= 7)
            {
                result_ = 1f / float.Parse(firsttvalue) * float.Parse(secondValue);
                return result_; 
            }
            else
            {
                // For totals longer than seven digits only their first seven digits are used, with
                // the second value cut to match; a second value seven or more digits shorter gives
                // 0.
                if (firsttvalue.Length - secondValue.Length >= 7)
                {
                    return 0;
                }
                else
                {                    
                    result_ = 1f / float.Parse(firsttvalue.Substring(0, 7)) * float.Parse(secondValue.Substring(0, secondValue.Length - (firsttvalue.Length - 7)));
                    return result_;
                }
            }
            
        }
    }

    public static string AddNumbers(string firsttvalue, string secondValue)
    {
        string result_;

        // The longer operand is moved to first so that the alignment below always cuts the shorter
        // one.
        if (firsttvalue.Length < secondValue.Length)
        {
            string temp_ = secondValue;
            secondValue = firsttvalue;
            firsttvalue = temp_;
        }

        if (firsttvalue.Length <= 7)
        {            
            result_ = (double.Parse(firsttvalue) + double.Parse(secondValue)).ToString();
            return  result_;
        }
        else
        {
            if(firsttvalue.Length - secondValue.Length >= 7)
            {
                return firsttvalue;
            }

            // Adds the leading seven digits of the longer value to the aligned prefix of the
            // shorter one, then pads zeros for the dropped places; for example "12345678" + "22"
            // is 1234567 + 2 = 1234569, giving "12345690".
            result_ = (double.Parse(firsttvalue.Substring(0, 7)) + double.Parse(secondValue.Substring(0, secondValue.Length - (firsttvalue.Length - 7)))).ToString();

            if (double.Parse(result_) > 0)
            {
                result_ = result_.PadRight(result_.Length + firsttvalue.Length - 7, '0');
            }
            return result_;
        }        

        
    }

    /// <summary>
    /// Takes the same steps as AddNumbers but without the operand swap, logging each phase, so the
    /// first value is expected to be the longer one.
    /// </summary>
    public static string _AddNumbers(string firsttvalue , string secondValue)
    {
        Debug.Log("AddNumbers");
        string result_;

        if (firsttvalue.Length <= 7)
        {
            result_ = (double.Parse(firsttvalue) + double.Parse(secondValue)).ToString();
            Debug.Log("phase 1 Result " + result_);
            return result_;
        }
        else
        {
            if (firsttvalue.Length - secondValue.Length >= 7)
            {                
                return firsttvalue;
            }

            result_ = (double.Parse(firsttvalue.Substring(0, 7)) + double.Parse(secondValue.Substring(0, secondValue.Length - (firsttvalue.Length - 7)))).ToString();
            Debug.Log("phase 3 Result " + result_);
            if (double.Parse(result_) > 0)
            {                
               
                result_ = result_.PadRight(result_.Length + firsttvalue.Length - 7, '0');
                Debug.Log("Result " + double.Parse(result_));
            }

            return result_;
        }
    }

    

}
