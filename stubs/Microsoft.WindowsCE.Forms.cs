// Stand-in for the device's Microsoft.WindowsCE.Forms assembly. FrmMain imports the namespace
// and uses none of its members, so the namespace is declared empty.
namespace Microsoft.WindowsCE.Forms
{
}
