/*
 * Stand-in for DevExpress namespaces that the client imports but takes nothing from: each is
 * declared empty so that the using directives compile.
 */
namespace DevExpress.CodeParser { }
namespace DevExpress.Mvvm { }
namespace DevExpress.Office.History { }
namespace DevExpress.Office.Model { }
namespace DevExpress.Office.Utils { }
namespace DevExpress.Spreadsheet { }
namespace DevExpress.Spreadsheet.Export { }
namespace DevExpress.Utils { }
namespace DevExpress.Xpf.Core.ConditionalFormatting { }
namespace DevExpress.Xpf.Printing { }
namespace DevExpress.Xpf.WindowsUI.Navigation { }
namespace DevExpress.Xpo { }
namespace DevExpress.XtraPrinting { }
namespace DevExpress.XtraRichEdit.Layout.Engine { }
