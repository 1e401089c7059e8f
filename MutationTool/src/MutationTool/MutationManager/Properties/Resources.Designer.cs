namespace MutationTool.MutationManager.Properties
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.Reflection;
    using System.Resources;
    using System.Runtime.CompilerServices;

    [DebuggerNonUserCode, GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    System.Resources.ResourceManager manager = new System.Resources.ResourceManager("MutationTool.MutationManager.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static Bitmap Logo_text2
        {
            get
            {
                object obj = ResourceManager.GetObject("Logo_text2", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap WB01237_
        {
            get
            {
                object obj = ResourceManager.GetObject("WB01237_", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap WB01238_
        {
            get
            {
                object obj = ResourceManager.GetObject("WB01238_", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap WB01239_
        {
            get
            {
                object obj = ResourceManager.GetObject("WB01239_", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap WB01240_
        {
            get
            {
                object obj = ResourceManager.GetObject("WB01240_", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap WB01241_
        {
            get
            {
                object obj = ResourceManager.GetObject("WB01241_", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap WB01242_
        {
            get
            {
                object obj = ResourceManager.GetObject("WB01242_", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap WB01243_
        {
            get
            {
                object obj = ResourceManager.GetObject("WB01243_", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap WB01244_
        {
            get
            {
                object obj = ResourceManager.GetObject("WB01244_", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap WB01245_
        {
            get
            {
                object obj = ResourceManager.GetObject("WB01245_", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap WB01246_
        {
            get
            {
                object obj = ResourceManager.GetObject("WB01246_", resourceCulture);
                return (Bitmap)obj;
            }
        }
    }
}
