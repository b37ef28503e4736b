using System;
using System.Windows.Forms;
using Utility.ServoDataStructure;

namespace Utility
{
    /// <summary>
    /// Message boxes and the ComboBox helpers; the ComboBox helpers are extension methods because
    /// they are called both as Util.X(combo, ...) and as combo.X(...).
    /// </summary>
    public static class Util
    {
        public static void ShowInfoMsg(string msg)
        {
            MessageBox.Show(msg, Lang.Tr("提示"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void ShowErrMsg(string msg)
        {
            MessageBox.Show(msg, Lang.Tr("错误"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void InitComboBox(ComboBox cbx, System.Collections.Generic.List<ItemStruct> items)
        {
            cbx.Items.Clear();
            items.ForEach(item => cbx.Items.Add(item));
        }

        /// <summary>Value of the selected item, -1 when nothing is selected.</summary>
        public static int GetComboBoxItemValue(this ComboBox cbx)
        {
            if (!(cbx.SelectedItem is ItemStruct))
            {
                return -1;
            }
            return ((ItemStruct)cbx.SelectedItem).IntValue;
        }

        /// <summary>Value of the item whose Name is name, -1 when there is none.</summary>
        public static int GetComboBoxItemValue(this ComboBox cbx, string name)
        {
            foreach (var obj in cbx.Items)
            {
                if (obj is ItemStruct && ((ItemStruct)obj).Name == name)
                {
                    return ((ItemStruct)obj).IntValue;
                }
            }
            return -1;
        }

        /// <summary>Name of the item whose value is value, null when there is none.</summary>
        public static string GetComboBoxItemName(this ComboBox cbx, int value)
        {
            foreach (var obj in cbx.Items)
            {
                if (obj is ItemStruct && ((ItemStruct)obj).Value is int && ((ItemStruct)obj).IntValue == value)
                {
                    return ((ItemStruct)obj).Name;
                }
            }
            return null;
        }

        /// <summary>Name of the item whose value reads as value, null when there is none.</summary>
        public static string GetComboBoxItemName(this ComboBox cbx, string value)
        {
            foreach (var obj in cbx.Items)
            {
                if (obj is ItemStruct && ((ItemStruct)obj).StrValue == value)
                {
                    return ((ItemStruct)obj).Name;
                }
            }
            return null;
        }

        /// <summary>Selects the entry at index; an index past the list is ignored.</summary>
        public static void SetUIControl(ComboBox cbx, int index)
        {
            if (index < cbx.Items.Count)
            {
                cbx.SelectedIndex = index;
            }
        }

        /// <summary>The selected index as text, the counterpart of SetUIControl.</summary>
        public static string GetUIControl(ComboBox cbx)
        {
            return cbx.SelectedIndex.ToString();
        }

        /// <summary>
        /// Orders parameter names and firmware versions ("3710" before "371D") by ordinal text.
        /// </summary>
        public static int CompareNameDelegate(string a, string b)
        {
            return string.CompareOrdinal(a, b);
        }

        /// <summary>Runs action on the control's thread and waits for it.</summary>
        public static void SyncInvoke(this Control control, Action action)
        {
            if (control.InvokeRequired)
            {
                control.Invoke(action);
            }
            else
            {
                action();
            }
        }
    }
}
