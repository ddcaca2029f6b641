/*
 * Window that lists each string from the given list in txtHistory, one per line and in list order,
 * with a line break after every entry.
 */
using BLL;
using DevExpress.Xpf.Core;
using Entity;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows;

namespace Conversor
{
    /// <summary>
    /// Interação lógica para ResultStory.xaml
    /// </summary>
    public partial class ResultStory
    {
        public ResultStory(List<string> story)
        {
            InitializeComponent();

            foreach (var item in story)
            {
                txtHistory.Text += item + Environment.NewLine;
            }
        }
    }
}
