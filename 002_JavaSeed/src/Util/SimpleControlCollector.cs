/*
 * Helpers for walking Windows Forms controls. One returns a control's type name without its
 * namespace; the other collects every descendant control, recursively, into a flat array.
 */
using System;
using System.Collections;

namespace JavaSeed.Util
{
    /// <summary>
    /// コントロールコレクタクラス
    /// </summary>
    class SimpleControlCollector
    {
        /// <summary>
        /// コントロールの種類を取得する
        /// </summary>
        public string GetControlType(System.Windows.Forms.Control ctrl)
        {
            // The text after the last "." is kept. "System.Windows.Forms.TextBox" gives "TextBox",
            // and a name with no dot is returned whole, since LastIndexOf gives -1.
            return ctrl.GetType().ToString().Substring(ctrl.GetType().ToString().LastIndexOf(".") + 1, ctrl.GetType().ToString().Length - ctrl.GetType().ToString().LastIndexOf(".") - 1);
        }

        /// <summary>
        /// コントロールの子孫のコントロールを全て配列で返す
        /// </summary>
        public System.Windows.Forms.Control[] GetAllControls(System.Windows.Forms.Control ctrl)
        {
            // The walk is depth-first: each child is added before all of its own descendants. A
            // control with no children yields an empty array.
            System.Collections.ArrayList _controls = new System.Collections.ArrayList();
            foreach (System.Windows.Forms.Control child in ctrl.Controls)
            {
                _controls.Add(child);
                _controls.AddRange(GetAllControls(child));
            }

            // ToArray with typeof(Control) builds a Control[] at run time, so casting it to
            // object[] and back to Control[] succeeds.
            object[] controleArray = (object[])_controls.ToArray(typeof(System.Windows.Forms.Control));
            return (System.Windows.Forms.Control[])controleArray;
        }
    }
}
