/*
 * Holds a tree node's display name, with blank or whitespace-only input stored as an empty string
 * so Name is never null.
 */
namespace TreeViewWithCheckBoxes
{
    public class TreeViewNode
    {
        public string Name{get;set;}

        public TreeViewNode()
        {
            Name = string.Empty;
        }
        public TreeViewNode(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                Name = string.Empty;
            }
            else
            {
                Name = name;
            }
        }
    }
}
