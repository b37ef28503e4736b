/*
 * Static helpers for the network debug forms: reinterpreting an int as an unsigned 16-bit value,
 * two orderings of parameter records (an in-place insertion sort by serial name and a comparison
 * for write order), owner-drawing the headers of a two-page TabControl, and moving data between
 * managed code and unmanaged memory. The methods share no state and can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Utility;
using ServoDataStructure = Utility.ServoDataStructure;

namespace ServoNetworkDebug
{
    class NetworkUtility
    {
        /// <summary>
        /// When isunsigned is set, the ushort cast keeps only the low 16 bits, so -1 becomes 65535
        /// and 70000 becomes 4464; otherwise val is returned unchanged.
        /// </summary>
        internal static int CheckUnsigned(bool isunsigned, int val)
        {
            if (isunsigned)
            {
                return (ushort)val;
            }
            return val;
        }
        /// <summary>
        /// 插入排序
        /// </summary>
        /// <param name="parasPropertyChange"></param>
        internal static void SortList(ref List<ServoDataStructure.PropertyChanges> parasPropertyChange)
        {
            // Insertion sort in place on SerialName using Util.CompareNameDelegate. An element
            // moves left only while its left neighbour compares strictly greater, so entries with
            // equal names keep their original relative order; empty and one-item lists are left
            // untouched.
            for (int i = 1; i < parasPropertyChange.Count; i++)
            {
                var key = parasPropertyChange[i];
                int j = i - 1;
                while (j >= 0 && Util.CompareNameDelegate(parasPropertyChange[j].SerialName, key.SerialName) > 0)
                {
                    parasPropertyChange[j + 1] = parasPropertyChange[j];
                    j--;
                }
                parasPropertyChange[j + 1] = key;
            }
        }
        /// <summary>
        /// Comparison for List.Sort. Serial numbers without "P5" come first, then "P5" entries
        /// without "P5-20", then "P5-20" entries last. The first two groups are in ascending
        /// ordinal order and the "P5-20" group is in descending order, so ["P5-20", "P1-01",
        /// "P5-10"] sorts to P1-01, P5-10, P5-20.
        /// </summary>
        internal static int SortWriteParams(ServoDataStructure.ServoParaVal a, ServoDataStructure.ServoParaVal b)
        {
            int result;
            if (a.SerialNumber.Contains("P5") && b.SerialNumber.Contains("P5"))
            {
                if (a.SerialNumber.Contains("P5-20")
                    && b.SerialNumber.Contains("P5-20"))
                {
                    result = string.Compare(
                        a.SerialNumber, b.SerialNumber, StringComparison.Ordinal);
                    // Math.Abs of a negative number equals its negation, so both branches flip the
                    // sign of the ordinal result and zero stays zero; this is what reverses the
                    // "P5-20" group.
                    if (result < 0)
                    {
                        result = Math.Abs(result);
                    }
                    else if (result > 0)
                    {
                        result = -result;
                    }
                }
                else if (!a.SerialNumber.Contains("P5-20")
                         && b.SerialNumber.Contains("P5-20"))
                {
                    result = -1;
                }
                else if (a.SerialNumber.Contains("P5-20")
                         && !b.SerialNumber.Contains("P5-20"))
                {
                    result = 1;
                }
                else
                {
                    result = string.Compare(
                        a.SerialNumber, b.SerialNumber, StringComparison.Ordinal);
                }
            }
            else if (!a.SerialNumber.Contains("P5")
                     && b.SerialNumber.Contains("P5"))
            {
                result = -1;
            }
            else if (a.SerialNumber.Contains("P5")
                     && !b.SerialNumber.Contains("P5"))
            {
                result = 1;
            }
            else
            {
                result = string.Compare(
                    a.SerialNumber, b.SerialNumber, StringComparison.Ordinal);
            }
            return result;
        }
        /// <summary>
        /// Paint logic for a TabControl that must have at least two pages, since it reads the tab
        /// rectangles and page texts at indexes 0 and 1. The selected header is filled white and
        /// the other light gray, then both titles are drawn vertically, centred in their
        /// rectangles, inside a gray outline.
        /// </summary>
        public static void DrawTab(TabControl con1, DrawItemEventArgs e)
        {
            var br1 = new SolidBrush(Color.White);
            var br2 = new SolidBrush(Color.LightGray);
            var rects = new List<Rectangle>
            {
                con1.GetTabRect(0),
                con1.GetTabRect(1)
            };
            // If SelectedIndex is neither 0 nor 1, neither fill runs and only the text and
            // outlines are drawn.
            if (con1.SelectedIndex == 1)
            {
                e.Graphics.FillRectangle(br2, rects[0]);
                e.Graphics.FillRectangle(br1, rects[1]);
            }
            if (con1.SelectedIndex == 0)
            {
                e.Graphics.FillRectangle(br2, rects[1]);
                e.Graphics.FillRectangle(br1, rects[0]);
            }
            var tabHeaders = new List<string>
            {
                con1.TabPages[0].Text,
                con1.TabPages[1].Text
            };
            var sBrush = new SolidBrush(Color.Black);
            var sbr = new StringFormat(StringFormatFlags.DirectionVertical)
            {
                LineAlignment = StringAlignment.Center,
                Alignment = StringAlignment.Center
            };
            Font f = new Font("宋体", 9);
            for (int i = 0; i < 2; i++)
            {
                e.Graphics.DrawString(tabHeaders[i], f, sBrush, rects[i], sbr);
            }
            Pen pn = new Pen(Color.Gray)
            {
                DashStyle = System.Drawing.Drawing2D.DashStyle.Solid
            };
            e.Graphics.DrawRectangles(pn, rects.ToArray());
            // The brushes, string format, font and pen are created anew on every paint and
            // released here.
            br1.Dispose();
            br2.Dispose();
            sBrush.Dispose();
            sbr.Dispose();
            f.Dispose();
            pn.Dispose();
        }

        /// <summary>
        /// Copies the unmanaged structure at info into a new T with Marshal.PtrToStructure, so T's
        /// layout must match the memory it points to.
        /// </summary>
        internal static T IntPtrToStruct<T>(IntPtr info)
        {
            return (T)Marshal.PtrToStructure(info, typeof(T));
        }

        /// <summary>
        /// Returns a zero-terminated copy of strData, encoded with Encoding.Default, in memory from
        /// Marshal.AllocHGlobal. The caller owns the block and must release it with
        /// Marshal.FreeHGlobal. For "ab", two bytes are copied into a three-byte block whose last
        /// byte stays zero.
        /// </summary>
        internal static IntPtr MallocIntPtr(string strData)
        {
            var bytes = Encoding.Default.GetBytes(strData);
            IntPtr p = Marshal.AllocHGlobal(bytes.Length + 1);
            byte[] bytes1 = new byte[bytes.Length + 1];
            Marshal.Copy(bytes1, 0, p, bytes1.Length); //先清空字符串缓冲区
            Marshal.Copy(bytes, 0, p, bytes.Length);//再将字符串拷贝至缓冲区。
            return p;
        }
    }
}
