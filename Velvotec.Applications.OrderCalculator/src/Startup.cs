/*
 * Entry point: creates the main form and shows it modally on an STA thread, so Main returns once
 * that form closes.
 */
using System;
using System.Windows.Forms;
using Velvotec.Libraries.UI.Windows;
using Velvotec.Applications.OrderCalculator.Data;

namespace Velvotec.Applications.OrderCalculator
{
    public static class Startup
    {
        [STAThread]
        public static void Main(string[] someArguments)
        {
            MainForm aForm = new MainForm();
            aForm.ShowDialog();
        }
    }
}
