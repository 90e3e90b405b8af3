/*
 * Holds a name, a menu group name and an index for one entry, and shows only the name when
 * converted to text.
 */
namespace SollaTro
{
    internal class CuiFileInfoCls
    {
        internal string sName;
        internal string sMenuGroup;
        internal int nIndex;

        internal CuiFileInfoCls(int i, string s, string sGroupName)
        {
            nIndex = i;
            sName = s;
            sMenuGroup = sGroupName;
        }

        public override string ToString()
        {
            return sName;
        }
    }
}
