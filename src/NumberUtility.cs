/*
 * Static number helpers for chart axes and labels. They round to a number of decimals, snap values
 * to multiples of a step, and choose a step size and label spacing from a value range and a pixel
 * width. Val2Text and DigitsFormat turn values into display text.
 */
using System;

namespace Jp.Go.Renlemex.Glyfin
{
    class NumberUtility
    {
        internal const int DISPLAY_DIGITS = 2;  // 数値の小数桁数(GUI表示用)

        /// <summary>
        /// 数値の有効桁数数値取得
        /// </summary>
        /// <param name="fValue">表示対象の数値</param>
        /// <param name="iDigits">表示桁数</param>
        /// <returns>返還後の数値</returns>
        internal static float Round(float fValue, int iDigits)
        {
            //数値を丸める
            return (float)Math.Round(fValue, iDigits);
        }

        /// <summary>
        /// 数値の有効桁数数値取得
        /// </summary>
        /// <param name="fValue">表示対象の数値</param>
        /// <param name="iDigits">表示桁数</param>
        /// <returns>返還後の数値</returns>
        internal static float RoundOff(float fValue, int iDigits)
        {
            //数値を丸める
            double db = System.Decimal.ToDouble((decimal)fValue);
            double dblPot = Math.Pow(10, iDigits);

            // Truncates toward zero: 1.239 at 2 digits gives floor(123.9)/100 = 1.23, and -1.239
            // gives ceiling(-123.9)/100 = -1.23.
            if (fValue > 0)
            {
                return (float)(Math.Floor(db * dblPot) / dblPot);
            }
            else
            {
                return (float)(Math.Ceiling(db * dblPot) / dblPot);
            }

        }
        internal static float GetCeil(float value, float step)
        {
            // The cast truncates toward zero. With step 10, 23 gives margin 2 and returns 30, an
            // exact 20 also returns 30, and -23 gives margin -2 and returns -20.
            int margin = (int)(value / step);
            if (margin < 0)
                return step * margin;
            else
                return step * (margin + 1);
        }

        internal static float GetFloor(float value, float step)
        {
            // With step 10, 23 returns 20; -23 gives margin -2 and returns -30, and an exact -20
            // also returns -30.
            int margin = (int)(value / step);
            if (value < 0)
                return step * (margin - 1);
            else
                return step * margin;
        }

        internal static string DigitsFormat(float value, int digits)
        {
            string format = "{0:f" + digits + "}";
            return string.Format(format, value);
        }

        internal static float GetMinStep(float range)
        {
            // One power of ten below the range's magnitude: 350 has log10 2.54, rounded 2.5, power
            // 2, so the step is 10; 950 has log10 2.98, rounded 3.0, so the step is 100.
            return (float)Math.Pow(10, GetPowerOf10(range) - 1);
        }

        internal static int GetPowerOf10(float step)
        {
            // The log is rounded to one decimal and then truncated toward zero: 0.05 has log10
            // -1.30, which gives -1.
            return (int)Round((float)Math.Log10(Math.Abs(step)), 1);
        }

        internal static int GetFigures(float range)
        {
            // 350 gives power 2 and 3 figures; 0.05 gives power -1 and 1 + 2 = 3 figures; the
            // result never exceeds 7.
            int power10 = GetPowerOf10(range);
            int figures = 0;
            if (power10 >= 0)
            {
                figures = power10 + 1;
            }
            else
            {
                figures = -power10 + 2;
            }

            // 最大7の制限
            if (figures > 7)
                return 7;
            else
                return figures;
        }

        internal static int GetSuitableSteps(int width, float range, float minStep, int fontSize, int maxFigures)
        {

            // Returns how many minimum steps each label spans. Example: width 400, range 350 and
            // minStep 10 give 35 ticks of 11 px each; font 8 with 3 figures needs 24 px; 11 and 22
            // are too small, 55 is enough, so 5.
            int stepPixel = width / (int)(range / minStep);
            int labelPixel = fontSize * maxFigures;

            if (stepPixel > labelPixel)
                return 1;
            else if (stepPixel * 2 > labelPixel)
                return 2;
            else if (stepPixel * 5 > labelPixel)
                return 5;
            else
                return 10;
        }

        internal static int GetMinSteps(float range)
        {
            // Counts minimum steps across the range: 350 with step 10 gives 35.
            float minStep = NumberUtility.GetMinStep(range);
    	    return (int)(range / minStep);
        }

        internal static string Val2Text(float val)
        {
            // Rounds to DISPLAY_DIGITS and always shows two decimals: 3.14159 becomes "3.14" and 2
            // becomes "2.00", using the current culture's decimal separator.
            return string.Format("{0:0.00}",NumberUtility.Round(val,NumberUtility.DISPLAY_DIGITS));
        }

    }
}
