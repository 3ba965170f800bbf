// Stand-in for the DevExpress WinForms editors, which are not to be had here.
// UclDownloadFile only names the namespace in a using line; no member of it is called.
namespace DevExpress.XtraEditors { }
