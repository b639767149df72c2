/*
 * Holds the display data for one enum member: its name, group, description, image, icon resource
 * keys, resolved icon resources, tooltip and an optional order. Instances compare equal and hash
 * by Id alone, so two entries with different names but the same Id count as one in lookups,
 * selection and hashed collections. Id, Image and ShowImage have private setters and are set only
 * by the constructors; every other property can be changed freely after construction.
 */
using DevExpress.Mvvm.Native;

using System;
using System.Windows;
using System.Windows.Media;

namespace Raldero.Components.Miscellaneous
{
    public class EnumMemberInfo
    {
        private string m_Name;
        private string _GroupName;
        private bool m_ShowName;
        private object m_Id;
        private string m_Description;
        private string m_ShortName;
        private ImageSource m_Image;
        private bool m_ShowImage;
        private DataTemplate _IconTemplateRessource;
        private object _IconBrushRessource;
        private object _IconBackgroundRessource;
        private object _IconToolTip;

        /// <summary>
        /// Chains to the full constructor with ShowImage and ShowName both true, then assigns the
        /// same four values again, so the result equals a six-argument call ending in true, true.
        /// </summary>
        public EnumMemberInfo(string Name, string description, object id, ImageSource image) : this(Name, description, id, image, true, true)
        {
            this.Name = Name;
            this.Description = description;
            this.Id = id;
            this.Image = image;
        }
        /// <summary>
        /// ShowName stays publicly settable after this, while ShowImage can be set only here.
        /// </summary>
        public EnumMemberInfo(string Name, string description, object id, ImageSource image, bool showImage, bool showName)
        {
            this.Name = Name;
            this.Description = description;
            this.Id = id;
            this.Image = image;
            this.ShowImage = showImage;
            this.ShowName = showName;
        }
        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
            }
        }
        public string GroupName
        {
            get
            {
                return _GroupName;
            }
            set
            {
                _GroupName = value;
            }
        }

     
        /// <summary>
        /// Joins group and name with an arrow: GroupName "Status" and Name "Open" give "Status →
        /// Open". A null GroupName gives " → Open", since string concatenation treats null as
        /// empty.
        /// </summary>
        public string NameWithGroupName
        {
            get
            {
                return GroupName + " → " + Name;
            }
      
        }

        public bool ShowName
        {
            get
            {
                return m_ShowName;
            }
            set
            {
                m_ShowName = value;
            }
        }
        /// <summary>
        /// Id is the only key used by Equals and GetHashCode. Because it changes only in the
        /// constructors, an instance's hash stays stable while it sits in a dictionary or hash set.
        /// </summary>
        public object Id
        {
            get
            {
                return m_Id;
            }
            private set
            {
                m_Id = value;
            }
        }
        public string Description
        {
            get
            {
                return m_Description;
            }
            set
            {
                m_Description = value;
            }
        }
        public string ShortName
        {
            get
            {
                return m_ShortName;
            }
            set
            {
                m_ShortName = value;
            }
        }
        public ImageSource Image
        {
            get
            {
                return m_Image;
            }
            private set
            {
                m_Image = value;
            }
        }
        public bool ShowImage
        {
            get
            {
                return m_ShowImage;
            }
            private set
            {
                m_ShowImage = value;
            }
        }

        public int? Order { get; set; }

        /// <summary>
        /// The key strings and the resolved resource properties below are kept separately, and
        /// nothing in this class fills one from the other.
        /// </summary>
        public string IconTemplateRessourceKey { get; set; }
        public string IconBrushRessourceKey { get; set; }

        public string IconBackgroundRessourceKey { get; set; }



        public DataTemplate IconTemplateRessource
        {
            get
            {
                return _IconTemplateRessource;
            }
            set
            {
                _IconTemplateRessource = value;
            }
        }

        public object IconBrushRessource
        {
            get
            {
                return _IconBrushRessource;
            }
            set
            {
                _IconBrushRessource = value;
            }
        }

        public object IconBackgroundRessource
        {
            get
            {
                return _IconBackgroundRessource;
            }
            set
            {
                _IconBackgroundRessource = value;
            }
        }

        public object IconToolTip
        {
            get
            {
                return _IconToolTip;
            }
            set
            {
                _IconToolTip = value;
            }
        }

        /// <summary>
        /// Calls ToString on Name, so a null Name throws NullReferenceException here.
        /// </summary>
        public override string ToString()
        {
            return Name.ToString();
        }
        /// <summary>
        /// An obj that is null or not an EnumMemberInfo maps to a null Id through the Return
        /// helper, so it equals only an instance whose Id is also null. Object.Equals compares
        /// boxed values by value: two instances with the same enum value as Id are equal even if
        /// their names differ.
        /// </summary>
        public override bool Equals(Object obj)
        {
            return Object.Equals(Id, (obj as EnumMemberInfo).Return(o => o.Id, () => null));
        }
        public override int GetHashCode()
        {
            // The hash comes from Id only, to match Equals. A null Id gives 0.
            return Id == null ? 0 : Id.GetHashCode();
        }


    }
    
}
