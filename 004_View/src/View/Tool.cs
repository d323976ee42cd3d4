/*
 * Holds one entry of a tool list (a type, a name and a description) and maps the type to an icon
 * drawn from a resource dictionary that all Tool instances share. BrowseResources pairs a machine
 * name with a list of resource strings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows;

namespace View
{
    public class Tool
    {
        private Toolkit_Tool _toolType;
        private string _toolName;
        private string _toolDescription;

        /// <summary>
        /// Shared by every Tool instance and loaded on the first icon request, so the dictionary is
        /// read once per process rather than once per tool.
        /// </summary>
        private static ResourceDictionary imagelist;

        public string ToolName
        {
            get
            {
                return _toolName;
            }
            set
            {
                _toolName = value;
            }
        }

        /// <summary>
        /// Chooses the icon key by tool type: CR, DA and PA each name a key, and any other value
        /// falls back to the same image as PA. An entry that is not an ImageSource comes back as
        /// null through the as cast.
        /// </summary>
        public ImageSource ToolIcon
        {
            get
            {
                if (imagelist == null)
                {
                    imagelist = new ResourceDictionary();
                    // Setting Source loads Images.xaml from the Resources assembly at once, so a
                    // missing file throws here on the first icon read.
                    imagelist.Source = new System.Uri("pack://application:,,,/Resources;component/Images.xaml");
                }
                switch (_toolType)
                {
                    case Toolkit_Tool.CR:
                        return imagelist["CAPACITY_32"] as ImageSource;
                    case Toolkit_Tool.DA:
                        return imagelist["DEDUPLICATION_32"] as ImageSource;
                    case Toolkit_Tool.PA:
                        return imagelist["PERFORMANCET_32"] as ImageSource;
                    default:
                        return imagelist["PERFORMANCET_32"] as ImageSource;
                }
            }
        }

        public string ToolDescription
        {
            get
            {
                return _toolDescription;
            }
            set
            {
                _toolDescription = value;
            }
        }

        public Toolkit_Tool ToolType
        {
            get
            {
                return _toolType;
            }
            set
            {
                _toolType = value;
            }
        }

        public Tool(Toolkit_Tool toolType, string name, string description)
        {
            _toolType = toolType;
            _toolName = name;
            _toolDescription = description;
        }
    }

    public class BrowseResources
    {
        private string _machineName;

        public string MachineName
        {
            get { return _machineName; }
            set { _machineName = value; }
        }
        private List<string> _resources;

        public List<string> Resources
        {
            get { return _resources; }
            set { _resources = value; }
        }

        /// <summary>
        /// Starts with an empty list so callers can add to Resources without a null check, though
        /// the setter can still replace it with null.
        /// </summary>
        public BrowseResources()
        {
            _resources = new List<string>();
        }
    }
}
