/*
 * Pairs a tab's header text with the Frame shown as its content.
 */
using System.Windows.Controls;

namespace VELRINIX.PEIS.PEClient.Model
{
    public class TabControlModel
    {
        public string Header { get; set; }
        public Frame Content { get; set; }
    }
}
