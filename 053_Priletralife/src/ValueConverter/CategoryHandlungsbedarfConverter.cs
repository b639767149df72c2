/*
 * Wraps an entry object in a view model so WPF bindings can show and edit its action item (status,
 * due date, description, responsibility) and its category links. Convert reads values[0] as the
 * entry, values[1] as the category list and values[2] as the responsibility list, unwrapping
 * CollectionViewSource or ListCollectionView, and returns a new HandlungsbedarfClass. That class
 * reads the entry's "Handlungsbedarf" and "Categories" properties by reflection. It builds menu
 * items from AllCategoryToggle, one CategoryToggle per category and StopCategoryToggle, and these
 * edit the entry's link collection directly. Setting the description, date or responsibility
 * switches the status to Active, and each setter raises change notifications for the properties
 * derived from it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Data;
using Raldero.Types.Enums;
using Raldero.Components.UI;
using System.Reflection;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Priletra.life.ValueConverter
{
    /// <summary>
    /// A single shared instance is reached through Instance; the private constructor prevents other
    /// instantiation.
    /// </summary>
    public class CategoryHandlungsbedarfConverter : IMultiValueConverter
    {
        /// <summary>
        /// Menu item meaning "no category". It appears first in CategoryMenuItems and is selected
        /// exactly when the entry has no category links.
        /// </summary>
        public class AllCategoryToggle
        {
            public AllCategoryToggle(HandlungsbedarfClass Parent)
            {
                this.Parent = Parent;
            }

            /// <summary>
            /// Set by CategoryMenuItems through an object initializer right after construction;
            /// EntryLinks needs it before any binding reads IsSelected.
            /// </summary>
            public object Entry;
            HandlungsbedarfClass Parent;

            /// <summary>
            /// Reads the entry's "Categories" property on every access. If the entry has no such
            /// property, a new empty collection is returned, so edits made through it are not kept.
            /// </summary>
            public ObservableCollection<data.EntityClasses.EntryBaseCategoryLinks> EntryLinks
            {
                get
                {
                    PropertyInfo l_Prop_Links = Entry.GetType().GetProperty("Categories");
                    if (l_Prop_Links == null) return new ObservableCollection<data.EntityClasses.EntryBaseCategoryLinks>();

                    return ((ObservableCollection<data.EntityClasses.EntryBaseCategoryLinks>)l_Prop_Links.GetValue(Entry, null));
                }
            }

            public string Bezeichnung
            {
                get
                {
                    return "keine Kategorie";
                }
            }

            public string Color
            {
                get
                {
                    return null;
                }
            }
            
            /// <summary>
            /// Setting true removes every link from the entry, which makes the getter return true.
            /// Setting false does nothing, because deselecting "no category" has no single state to
            /// restore.
            /// </summary>
            public bool IsSelected
            {
                get
                {
                    return !EntryLinks.Any();
                }
                set
                {
                    if (value)
                    {
                        EntryLinks.Clear();
                    }
                }
            }

            public bool TopSeperator 
            { 
                get;
                set;
            }

            /// <summary>
            /// Defaults to true so a separator follows this first menu item.
            /// </summary>
            public bool BottomSeperator
            {
                get;
                set;
            } = true;
        }
        /// <summary>
        /// Last menu item, labelled "Schließen". It is never selected and ignores writes, so
        /// clicking it changes no links.
        /// </summary>
        public class StopCategoryToggle
        {
            HandlungsbedarfClass Parent;

            public string Bezeichnung
            {
                get
                {
                    return "Schließen";
                }
            }

            public string Color
            {
                get
                {
                    return null;
                }
            }

            public bool IsSelected
            {
                get
                {
                    return false;
                }
                set
                {
                }
            }

            public bool BottomSeperator
            {
                get;
                set;
            }

            /// <summary>
            /// Defaults to true so a separator precedes this closing item.
            /// </summary>
            public bool TopSeperator 
            { 
                get;
                set;
            } = true;

            public StopCategoryToggle(HandlungsbedarfClass Parent)
            {
                this.Parent = Parent;
            }
        }
        /// <summary>
        /// Menu item for one category. It is checked while Link is in the entry's link collection,
        /// and toggling it adds or removes that link.
        /// </summary>
        public class CategoryToggle : ViewModelBase
        {
            public CategoryToggle(HandlungsbedarfClass Parent, object Entry, object Category, data.EntityClasses.EntryBaseCategoryLinks Link)
            {
                this.Parent = Parent;
                this.Entry = Entry;
                this.Category = Category;
                this.Link = Link;

                // The display name and colour are read by reflection from "Bezeichnung" and
                // "Farbe", so any category object with those string properties works.
                CategoryBezeichnung = Category.GetType().GetProperty("Bezeichnung");
                CategoryFarbe = Category.GetType().GetProperty("Farbe");
            }

            HandlungsbedarfClass Parent;
            public object Entry;
            public object Category;
            

            public PropertyInfo CategoryBezeichnung;
            public PropertyInfo CategoryFarbe;
            
            /// <summary>
            /// The link collection is looked up again by reflection on each access. A missing
            /// "Categories" property yields a fresh empty collection.
            /// </summary>
            public ObservableCollection<data.EntityClasses.EntryBaseCategoryLinks> EntryLinks
            {
                get
                {
                    ObservableCollection<data.EntityClasses.EntryBaseCategoryLinks> result = null;

                    PropertyInfo l_Prop_Links = Entry.GetType().GetProperty("Categories");
                    if (l_Prop_Links == null)
                    {
                        result = new ObservableCollection<data.EntityClasses.EntryBaseCategoryLinks>();
                        return result;
                    }

                    return ((ObservableCollection<data.EntityClasses.EntryBaseCategoryLinks>)l_Prop_Links.GetValue(Entry, null));
                }
            }

            /// <summary>
            /// Holds the entry's existing link for this category, or null when CategoryMenuItems
            /// found none. Selecting replaces it with the newly added link.
            /// </summary>
            public data.EntityClasses.EntryBaseCategoryLinks Link;

            public string Bezeichnung
            {
                get
                {
                    return (string)CategoryBezeichnung.GetValue(Category, null);
                }
            }
            public string Color
            {
                get
                {
                    return (string)CategoryFarbe.GetValue(Category, null);
                }
            }
            /// <summary>
            /// Set to true: if the category is not yet linked, a new link carrying the category's
            /// ID is created, stored in Link and added, so the getter then finds it. Set to false:
            /// the stored Link is removed. Writing the current state again changes no links but
            /// still raises the notifications.
            /// </summary>
            public bool IsSelected
            {
                get
                {
                    return EntryLinks.Contains(Link);
                }
                set
                {
                    if (value)
                    {
                        if (!IsSelected)
                        {
                            Link = new data.EntityClasses.EntryBaseCategoryLinks()
                            {
                                CategoryID = MainModule.GetIdFromAnonymousType(Category)
                            };

                            EntryLinks.Add(Link);
                        }
                    }
                    else
                    {
                        if (IsSelected)
                        {
                            EntryLinks.Remove(Link);
                        }
                    }

                    // The parent's SelectedCategories and SelectedCategoriesSmall are computed
                    // from the same collection, so they are announced as changed for their
                    // bindings to re-read.
                    Changed("IsSelected");
                    Parent.Changed("SelectedCategoriesSmall");
                    Parent.Changed("SelectedCategories");

                    // Entries derived from CommonEntityBase are also told to refresh after their
                    // link collection changes.
                    if (Entry is data.EntityClasses.CommonEntityBase)
                    {
                        (Entry as data.EntityClasses.CommonEntityBase).Refresh();
                    }
                }
            }

            public bool TopSeperator 
            { 
                get;
                set;
            }

            public bool BottomSeperator
            {
                get;
                set;
            }

            protected override bool ChangeTrackingEnabled
            {
                get
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Display item for one linked category in SelectedCategories; setting Delete removes its
        /// link from the entry.
        /// </summary>
        public class CategoryClass
        {
            /// <summary>
            /// Resolved once in the constructor from the entry's type and reused by EntryLinks.
            /// </summary>
            readonly PropertyInfo CategoriesProperty;
            public CategoryClass(object Entry, object Category, data.EntityClasses.EntryBaseCategoryLinks Link)
            {
                this.Entry = Entry;
                CategoriesProperty = Entry.GetType().GetProperty("Categories");
                this.Category = Category;
                this.Link = Link;

                CategoryBezeichnung = Category.GetType().GetProperty("Bezeichnung");
                CategoryFarbe = Category.GetType().GetProperty("Farbe");
            }
            public object Entry;
            public object Category;
            

            public PropertyInfo CategoryBezeichnung;
            public PropertyInfo CategoryFarbe;
            
            public ObservableCollection<data.EntityClasses.EntryBaseCategoryLinks> EntryLinks
            {
                get
                {
                    return (ObservableCollection<data.EntityClasses.EntryBaseCategoryLinks>)CategoriesProperty.GetValue(Entry, null);
                }
            }

            public data.EntityClasses.EntryBaseCategoryLinks Link;

            public string Bezeichnung
            {
                get
                {
                    return (string)CategoryBezeichnung.GetValue(Category, null);
                }
            }
            public string Color
            {
                get
                {
                    return (string)CategoryFarbe.GetValue(Category, null);
                }
            }
            /// <summary>
            /// Reads true once the link is no longer in the entry's collection. Setting true
            /// removes it; setting false does nothing.
            /// </summary>
            public bool Delete
            {
                get
                {
                    return !EntryLinks.Contains(Link);
                }
                set
                {
                    if (value)
                    {
                        EntryLinks.Remove(Link);
                    }
                }
            }
        }
        /// <summary>
        /// View model around one entry's action item. It is built by Convert, compared for sorting
        /// by CompareTo and rendered as text by ToString.
        /// </summary>
        public class HandlungsbedarfClass : ViewModelBase, IComparable
        {
            /// <summary>
            /// Builds a new menu on each read: the "no category" toggle, one toggle per known
            /// category and the closing item. A category the entry already links to gets that link,
            /// so its toggle starts checked.
            /// </summary>
            public IEnumerable<object> CategoryMenuItems
            {
                get
                {
                    // Only links whose CategoryID matches a category in Categories are kept. Links
                    // to unknown categories are ignored here and in the other two lists.
                    var l_SelectedCategories = EntryCategorieLinks.Where(ec => Categories.Where(c => ec.CategoryID == MainModule.GetIdFromAnonymousType(c)).Any()).ToList();

                    LinkedList<object> res = new LinkedList<object>();
                    res.AddLast(new AllCategoryToggle(this)
                    {
                        Entry = Entry
                    });

                    foreach (var cat in Categories)
                    {
                        int cid = MainModule.GetIdFromAnonymousType(cat);

                        var l_Link = l_SelectedCategories.Where(c => c.CategoryID == cid).FirstOrDefault();

                        res.AddLast(new CategoryToggle(this, Entry, cat, l_Link));
                    }

                    res.AddLast(new StopCategoryToggle(this));

                    return res;
                }
            }
            public IEnumerable<object> SelectedCategories
            {
                get
                {
                    var l_SelectedCategories = EntryCategorieLinks.Where(ec => Categories.Where(c => ec.CategoryID == MainModule.GetIdFromAnonymousType(c)).Any()).ToList();

                    LinkedList<object> result = new LinkedList<object>();

                    foreach (var res in l_SelectedCategories)
                    {
                        int cid = res.CategoryID;

                        // Uses the category object attached to the link when present, otherwise
                        // looks it up by ID. Single needs exactly one match, and the filter above
                        // guarantees at least one.
                        var category = res.Category ?? Categories.Where(c => MainModule.GetIdFromAnonymousType(c) == cid).Single();

                        result.AddLast(new CategoryClass(Entry, category, res));
                    }

                    return result;
                }
            }
            /// <summary>
            /// Colour swatches for a compact view: at most five items, each carrying the category
            /// colour and a size that shrinks as more categories are linked.
            /// </summary>
            public IEnumerable<object> SelectedCategoriesSmall
            {
                get
                {
                    var l_SelectedCategories = EntryCategorieLinks.Where(ec => Categories.Where(c => ec.CategoryID == MainModule.GetIdFromAnonymousType(c)).Any()).ToList();

                    LinkedList<object> result = new LinkedList<object>();

                    int l_Size;
                    // Size by link count: 1 gives 10, 2 gives 8, 3 gives 6, 4 gives 5, and five or
                    // more give 4. With seven links, five swatches of size 4 are produced.
                    switch (l_SelectedCategories.Count())
                    {
                        case 1:
                            l_Size = 10;
                            break;
                        case 2:
                            l_Size = 8;
                            break;
                        case 3:
                            l_Size = 6;
                            break;
                        case 4:
                            l_Size = 5;
                            break;
                        default:
                            l_Size = 4;
                            break;
                    }

                    foreach (var res in l_SelectedCategories)
                    {
                        int cid = res.CategoryID;

                        var category = res.Category ?? Categories.Where(c => MainModule.GetIdFromAnonymousType(c) == cid).Single();

                        result.AddLast(new { Color = category.GetType().GetProperty("Farbe").GetValue(category, null), Size = l_Size });
                        if (result.Count() >= 5) break;
                    }

                    return result;
                }
            }

            /// <summary>
            /// Display name of the user in charge, used only when responsibility is assigned to a
            /// person. It is write-only from outside, and setting a new value re-announces
            /// Responsibilities.
            /// </summary>
            string _Username;
            public string Username
            {
                set
                {
                    if (_Username != value)
                    {
                        _Username = value;
                        Changed("Responsibilities");
                    }
                }
            }
            /// <summary>
            /// Choices for the responsibility selector. Their IDs follow the ZuständigkeitsID
            /// encoding: a negative value is a user ID, 0 means "pick a person", and a positive
            /// value is an ID from Zustaendigkeiten.
            /// </summary>
            public IEnumerable<object> Responsibilities
            {
                get
                {
                    LinkedList<object> res = new LinkedList<object>();

                    // When the item is assigned to a user (type 0) other than the current user,
                    // that user is listed first so the selector can display the current value. Its
                    // name is _Username, which can still be null.
                    if(Handlungsbedarf != null && Handlungsbedarf.ZustaendigkeitArt == 0 && Handlungsbedarf.ZustaendigkeitUser != null && Handlungsbedarf.ZustaendigkeitUser > 0 && Handlungsbedarf.ZustaendigkeitUser != MainModule.ActUser.UserId)
                    {
                        res.AddLast(new { ID = -Handlungsbedarf.ZustaendigkeitUser.Value, Bezeichnung = _Username });
                    }

                    // The current user always appears as "Meine Zuständigkeit" under their negated
                    // user ID.
                    res.AddLast(new { ID = -MainModule.ActUser.UserId, Bezeichnung = "Meine Zuständigkeit", GroupName = string.Empty });
                    res.AddLast(new { ID = 0, Bezeichnung = "Person auswählen", GroupName = string.Empty });

                    // Each responsibility object gives its ID, its "Bezeichnung" and its group,
                    // which is derived from its integer "InternArt". Entries without a group are
                    // dropped, and the rest are sorted by name.
                    foreach (var x in Zustaendigkeiten.Select(x => new { ID = MainModule.GetIdFromAnonymousType(x), Bezeichnung = x.GetType().GetProperty("Bezeichnung").GetValue(x, null), GroupName = HandlungsbedarfViewModelConverter.InternArtToGroup((int)x.GetType().GetProperty("InternArt").GetValue(x, null)) }).Where(x =>x.GroupName != null).OrderBy(x=>x.Bezeichnung).ToArray())
                        res.AddLast(x);

                    return res;
                }
            }
            public IEnumerable<object> Zustaendigkeiten;

            public data.ValueTypeClasses.HandlungsbedarfType Handlungsbedarf { get; set; }

            /// <summary>
            /// Known categories, as passed from Convert. They decide which links count as selected
            /// and which toggles the menu offers.
            /// </summary>
            public IEnumerable<object> Categories;
            /// <summary>
            /// Captured once in the constructor: the entry's own collection, or a new empty one
            /// when the entry has none.
            /// </summary>
            readonly ObservableCollection<data.EntityClasses.EntryBaseCategoryLinks> EntryCategorieLinks;

            /// <summary>
            /// Brush colour as an ARGB hex string. White when there is no item or the status is
            /// neither Active nor Done, translucent green when Done, and red for an Active item
            /// that has no date, is due today or is overdue. Later due dates give a red that fades
            /// with distance.
            /// </summary>
            public string Color
            {
                get
                {
                    string color = "#FFFFFF";
                    if (Handlungsbedarf != null)
                    {
                        if (Handlungsbedarf.Status == (int)HandlungsbedarfStatus.Active)
                        {
                            if (Handlungsbedarf.Datum.HasValue)
                            {
                                // Calendar days until the due date, plus one. Today gives 1,
                                // tomorrow 2, and any past date 0 or less.
                                double l_TagDiff = (Handlungsbedarf.Datum.Value.Date - System.DateTime.Now.Date).Days + 1;

                                if (l_TagDiff <= 1)
                                {
                                    color = "#FFFF0000";

                                }
                                else
                                {
                                    // The alpha value falls as the date moves away. For tomorrow
                                    // (2): 200·e^(−2/e) + 55 − 2^1.3 ≈ 95.8 + 55 − 2.5 ≈ 148,
                                    // which is "#94FF0000". The clamp to 20..255 keeps the hex
                                    // alpha at two digits.
                                    color = "#" + ((int)Math.Round(Math.Min(255, Math.Max(20, 200 * Math.Pow(Math.E, -l_TagDiff / Math.E) + 55 - Math.Pow((l_TagDiff), 1.3))))).ToString("X") + "FF0000";
                                }
                            }
                            else
                            {
                                color = "#FFFF0000";
                            }
                        }
                        else if (Handlungsbedarf.Status == (int)HandlungsbedarfStatus.Done)
                        // Erledigt
                        {
                            color = "#AC07BB07";
                        }
                    }
                    return color;
                }
            }

            /// <summary>
            /// Raw status number of the item. Setting it also announces Erledigt and Color, which
            /// are derived from it.
            /// </summary>
            public int? Status
            {
                get
                {
                    return Handlungsbedarf?.Status;
                }
                set
                {
                    Handlungsbedarf.Status = value;
                    Changed("Status");
                    Changed("Erledigt");
                    Changed("Color");
                }
            }
            /// <summary>
            /// Checkbox view of Done. Unchecking sets Active, not None.
            /// </summary>
            public bool Erledigt
            {
                get
                {
                    if (Status.HasValue)
                        return Status.Value == (int)HandlungsbedarfStatus.Done;
                    return false;
                }
                set
                {
                    if (value)
                    {
                        Status = (int)HandlungsbedarfStatus.Done;
                    }
                    else
                    {
                        Status = (int)HandlungsbedarfStatus.Active;
                    }
                }
            }
            /// <summary>
            /// Write-only reset action that always reads false. Any write clears responsibility,
            /// description and date, and leaves the status at None.
            /// </summary>
            public bool Löschen
            {
                get{return false;}
                set
                {
                    // The earlier setters each switch the status to Active, so the status is set
                    // to None last to override them.
                    ZuständigkeitsID = null;
                    Bezeichnung = null;
                    Datum = null;
                    Status = (int)HandlungsbedarfStatus.None;
                }
            }

            /// <summary>
            /// Any status other than Active, including none, becomes Active with today's date when
            /// a description is written.
            /// </summary>
            public string Bezeichnung
            {
                get
                {
                    return Handlungsbedarf?.Bezeichnung;
                }
                set
                {
                    Handlungsbedarf.Bezeichnung = value;

                    if (value != null && Status == null || Status != (int)HandlungsbedarfStatus.Active)
                    {
                        Status = (int)HandlungsbedarfStatus.Active;
                        Datum = DateTime.Now.Date;
                    }

                    Changed("Bezeichnung");
                }
            }

            /// <summary>
            /// Any write sets the date to today; the assigned bool is ignored. Morgen works the
            /// same way with tomorrow.
            /// </summary>
            public bool Heute
            {
                get
                {
                    if (Datum.HasValue)
                    {
                        return Datum.Value.Date == DateTime.Now.Date;
                    }
                    return false;
                }
                set{Datum = DateTime.Now.Date;}
            }

            public bool Morgen
            {
                get
                {
                    if (Datum.HasValue)
                    {
                        return (Datum.Value.Date == DateTime.Now.Date.AddDays(1));
                    }
                    return false;
                }
                set{Datum = DateTime.Now.Date.AddDays(1);}
            }

            /// <summary>
            /// True when the date falls in the current Monday-to-Sunday week.
            /// </summary>
            public bool CW
            {
                get
                {
                    // Days since Monday, because DayOfWeek counts Sunday as 0. Monday gives 0 and
                    // Sunday gives 6. On a Wednesday (offset 2) the range runs from two days ago
                    // up to, but not including, five days ahead.
                    int l_DayOffset = ((int)DateTime.Now.Date.DayOfWeek + 6) % 7;

                    if (Datum.HasValue)
                    {
                        return Datum.Value.Date >= DateTime.Now.Date.AddDays(-l_DayOffset) && Datum.Value.Date < DateTime.Now.Date.AddDays(7 - l_DayOffset);
                    }
                    return false;
                }
            }

            /// <summary>
            /// Writing sets the date to this week's Friday, four days after Monday. On a Sunday
            /// (offset 6) that is two days back.
            /// </summary>
            public bool CW_Fr
            {
                get
                {
                    if (Datum.HasValue && CW)
                    {
                        return Datum.Value.DayOfWeek == DayOfWeek.Friday;
                    }
                    return false;
                }
                set
                {
                    int l_DayOffset = ((int)DateTime.Now.Date.DayOfWeek + 6) % 7;
                    Datum = (DateTime.Now.Date.AddDays(4 - l_DayOffset));
                }
            }

            /// <summary>
            /// Same week test shifted by seven days, covering next Monday through next Sunday.
            /// </summary>
            public bool NW
            {
                get
                {
                    int l_DayOffset = ((int)DateTime.Now.Date.DayOfWeek + 6) % 7;

                    if (Datum.HasValue)
                    {
                        return Datum.Value.Date >= DateTime.Now.Date.AddDays(7 - l_DayOffset) && Datum.Value.Date < DateTime.Now.Date.AddDays(14 - l_DayOffset);
                    }
                    return false;
                }
            }

            public bool NW_Fr
            {
                get
                {
                    if (Datum.HasValue && NW)
                    {
                        return Datum.Value.DayOfWeek == DayOfWeek.Friday;
                    }
                    return false;
                }
                set
                {
                    int l_DayOffset = ((int)DateTime.Now.Date.DayOfWeek + 6) % 7;
                    // Next week's Friday: this week's Monday plus 11 days.
                    Datum = DateTime.Now.Date.AddDays(7 + 4 - l_DayOffset);
                }
            }

            public bool KeinDatum
            {
                get
                {
                    return !Datum.HasValue;
                }
                set
                {
                    Datum = null;
                }
            }

            /// <summary>
            /// True for a date before this week's Monday or on or after the Monday two weeks out,
            /// that is, a date outside the ranges of CW and NW.
            /// </summary>
            public bool AnderesDatum
            {
                get
                {
                    int l_DayOffset = ((int)DateTime.Now.Date.DayOfWeek + 6) % 7;

                    if (Datum.HasValue)
                    {
                        return (Datum.Value.Date < DateTime.Now.Date.AddDays(-l_DayOffset)) || (Datum.Value.Date >= DateTime.Now.Date.AddDays(14 - l_DayOffset));
                    }
                    return false;
                }
            }

            /// <summary>
            /// Due date of the item. The setter raises notifications for all the date options and
            /// Color, because they are all derived from this value.
            /// </summary>
            public DateTime? Datum
            {
                get
                {
                    return Handlungsbedarf?.Datum;
                }
                set
                {
                    // The write proceeds unless both the old and the new value are set and equal.
                    // Writing null over null still re-runs the status switch and the
                    // notifications.
                    if (!Handlungsbedarf.Datum.HasValue || !value.HasValue || Handlungsbedarf.Datum != value)
                    {
                        // Any status other than Active becomes Active on a date change. This is
                        // why Löschen sets its status last.
                        if (value != null && Status == null || Status != (int)HandlungsbedarfStatus.Active)
                        {
                            Status = (int)HandlungsbedarfStatus.Active;
                        }
                        Handlungsbedarf.Datum = value;
                        Changed("Heute");
                        Changed("Morgen");
                        Changed("CW_Fr");
                        Changed("NW_Fr");
                        Changed("KeinDatum");
                        Changed("AnderesDatum");
                        Changed("Datum");
                        Changed("Color");
                    }
                }
            }

            /// <summary>
            /// Responsibility packed into one number. A positive value is a responsibility type ID;
            /// a negative value is a user ID under type 0 (user 17 becomes −17); null means none.
            /// </summary>
            public int? ZuständigkeitsID
            {
                get
                {
                    int? l_Result = null;
                    if (Handlungsbedarf != null)
                    {
                        if (Handlungsbedarf.ZustaendigkeitArt != null)
                        {
                            if (Handlungsbedarf.ZustaendigkeitArt == 0)
                            {
                                // Reading can modify data: type 0 without a user is reset to no
                                // type, and null is returned.
                                if (Handlungsbedarf.ZustaendigkeitUser == null)
                                {
                                    Handlungsbedarf.ZustaendigkeitArt = null;
                                }
                                else
                                {
                                    l_Result = -Handlungsbedarf.ZustaendigkeitUser.Value;
                                }
                            }
                            else
                            {
                                l_Result = Handlungsbedarf.ZustaendigkeitArt.Value;
                            }
                        }
                    }
                    // Every read also announces ZuständigkeitsUser, so the displayed name follows
                    // whenever the ID is re-read.
                    Changed("ZuständigkeitsUser");
                    return l_Result;
                }
                set
                {
                    // The setter decodes the same scheme. Null and 0 fall into the last branch and
                    // clear both fields.
                    if (value > 0)
                    {
                        Handlungsbedarf.ZustaendigkeitArt = value;
                        Handlungsbedarf.ZustaendigkeitUser = null;
                    }
                    else if (value < 0)
                    {
                        Handlungsbedarf.ZustaendigkeitArt = 0;
                        Handlungsbedarf.ZustaendigkeitUser = -value;
                    }
                    else
                    {
                        Handlungsbedarf.ZustaendigkeitArt = null;
                        Handlungsbedarf.ZustaendigkeitUser = null;
                    }

                    // Whenever the status is not already Active, it becomes Active and the date is
                    // set to today. Responsibilities is re-announced because it lists the assigned
                    // user first.
                    if (value != null && value != 0 && Status == null || Status != (int)HandlungsbedarfStatus.Active)
                    {
                        Status = (int)HandlungsbedarfStatus.Active;
                        Datum = DateTime.Now.Date;
                    }

                    Changed("ZuständigkeitsID");
                    Changed("Responsibilities");
                }
            }

            /// <summary>
            /// Display name of the responsibility. Type 0 shows _Username, a positive type shows
            /// the matching Zustaendigkeiten name, and anything else shows "Keine Zuständigkeit".
            /// Type 0 with no username stored also ends at that text, and an unmatched positive
            /// type yields null.
            /// </summary>
            public string ZuständigkeitsUser
            {
                get
                {
                    if (Handlungsbedarf != null)
                    {
                        if (Handlungsbedarf.ZustaendigkeitArt != null)
                        {
                            if (Handlungsbedarf.ZustaendigkeitArt == 0)
                            {
                                if (Handlungsbedarf.ZustaendigkeitUser == null)
                                {
                                    return "Keine Zuständigkeit";
                                }
                                else if (_Username != null)
                                {
                                    return _Username.ToString();
                                }
                            }
                            else
                            {
                                return Zustaendigkeiten.Where
                                    (
                                        (Zustandigkeit) =>
                                        {
                                            return MainModule.GetIdFromAnonymousType(Zustandigkeit) == Handlungsbedarf.ZustaendigkeitArt;
                                        }
                                    )
                                        .Select
                                        (
                                            (Zustandigkeit) =>
                                            {
                                                return (string)Zustandigkeit.GetType().GetProperty("Bezeichnung").GetValue(Zustandigkeit, null);
                                            }
                                        )
                                        .FirstOrDefault();
                            }
                        }
                    }
                    return "Keine Zuständigkeit";
                }
            }

            /// <summary>
            /// Text form with two parts: a "Markierungen:" line of category names joined by "; "
            /// when any are linked, then "Handlungsbedarf:" followed by a status summary.
            /// </summary>
            public override string ToString()
            {
                StringBuilder res = new StringBuilder();
                
                if (SelectedCategories.Any())
                {
                    res.Append("Markierungen: ");                    
                    bool first = true;

                    foreach (CategoryClass cat in SelectedCategories.OfType<CategoryClass>())
                    {
                        if (first)
                            first = false;
                        else
                            res.Append("; ");

                        res.Append(cat.Bezeichnung);
                    }
                    res.AppendLine();
                }

                res.Append("Handlungsbedarf: ");

                // With no status the text is "None". Active gives the short date and the
                // responsible name, plus the description on its own line when it is not blank.
                // Other statuses use their enum name.
                res.Append(!Status.HasValue
                    ? HandlungsbedarfStatus.None.ToString()
                    : Status == (int)HandlungsbedarfStatus.Active
                        ? $"{Handlungsbedarf.Datum:d} {ZuständigkeitsUser}" + (string.IsNullOrWhiteSpace(Bezeichnung) ? "" : Environment.NewLine + Bezeichnung)
                        : ((HandlungsbedarfStatus)Status.Value).ToString());

                return res.ToString();
            }

            protected override bool ChangeTrackingEnabled
            {
                get
                {
                    return false;
                }
            }

            /// <summary>
            /// Sort order: items that are not done come before done ones; then non-active before
            /// active; then undated before dated; then dates ascending. Null or foreign objects
            /// sort before this item.
            /// </summary>
            public int CompareTo(object obj)
            {
                if (obj == null) return 1;

                if (!(obj is HandlungsbedarfClass)) return 1;

                HandlungsbedarfClass o = (HandlungsbedarfClass)obj;

                // Unequal completion decides at once; the later checks run only when both items
                // are done or both are not.
                if (Erledigt)
                {
                    if (!o.Erledigt) return 1;
                }
                else
                {
                    if (o.Erledigt) return -1;
                }

                if (Status == (int)HandlungsbedarfStatus.Active)
                {
                    if (o.Status != (int)HandlungsbedarfStatus.Active) return 1;
                }
                else
                {
                    if (o.Status == (int)HandlungsbedarfStatus.Active) return -1;
                }

                // With both dates set, the earlier date sorts first; with neither set, the items
                // compare equal.
                if (Datum.HasValue)
                {
                    if (!o.Datum.HasValue) return 1;
                    return Datum.Value.CompareTo(o.Datum);
                }
                else
                {
                    if (o.Datum.HasValue) return -1;
                    return 0;
                }
            }

            readonly object Entry;
            /// <summary>
            /// The entry's "Handlungsbedarf" value is read by reflection. It is left null when
            /// there is no responsibility list or the entry lacks that property, and the null
            /// guards in the getters cover that case.
            /// </summary>
            public HandlungsbedarfClass(object Entry, IEnumerable<object> Categories, IEnumerable<object> Responsibilities)
            {
                this.Entry = Entry;

                this.Categories = Categories;
                
                // Keeps an empty list when no responsibilities were passed, so the LINQ queries
                // over Zustaendigkeiten have a sequence to run on.
                this.Zustaendigkeiten = Responsibilities ?? new LinkedList<object>();

                PropertyInfo l_Prop_Handlungsbedarf = Entry.GetType().GetProperty("Handlungsbedarf");

                if (Entry == null || Responsibilities == null || Entry == DependencyProperty.UnsetValue || l_Prop_Handlungsbedarf == null)
                {
                    Handlungsbedarf = null;
                }
                else
                {
                    Handlungsbedarf = (data.ValueTypeClasses.HandlungsbedarfType)l_Prop_Handlungsbedarf.GetValue(Entry, null);
                }

                PropertyInfo l_Prop_Links = Entry.GetType().GetProperty("Categories");

                EntryCategorieLinks = null;

                if(l_Prop_Links != null)
                {
                    EntryCategorieLinks = (ObservableCollection<data.EntityClasses.EntryBaseCategoryLinks>)l_Prop_Links.GetValue(Entry, null);
                }

                // A missing or null link collection is replaced by a new empty one. It is not
                // attached to the entry, so edits made to it are not saved on the entry.
                if (EntryCategorieLinks == null)
                {
                    EntryCategorieLinks = new ObservableCollection<data.EntityClasses.EntryBaseCategoryLinks>();
                }

                // Changes to the entry's "Categories" or "Handlungsbedarf" properties trigger the
                // base class Refresh.
                if (Entry is INotifyPropertyChanged)
                {
                    (Entry as INotifyPropertyChanged).PropertyChanged += (sender, e) =>
                    {
                        if (e.PropertyName == "Categories" || e.PropertyName == "Handlungsbedarf")
                        {
                            Refresh();
                        }
                    };
                }
            }
        }

        public static CategoryHandlungsbedarfConverter _Instance;
        /// <summary>
        /// Created on first access and then reused, so XAML can reference one shared converter.
        /// </summary>
        public static CategoryHandlungsbedarfConverter Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new CategoryHandlungsbedarfConverter();
                }
                return _Instance;
            }
        }

        private CategoryHandlungsbedarfConverter()
        {
        }

        /// <summary>
        /// Returns null when there is no entry or the entry is DependencyProperty.UnsetValue.
        /// Otherwise it returns a new wrapper on every call, so bindings re-evaluated after a
        /// source change get fresh state.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if ((values != null) && (values[0] != null) && (values[0] != DependencyProperty.UnsetValue))
            {
                object entry = values[0];
                IEnumerable<object> categories;

                // A CollectionViewSource is unwrapped to its Source and a ListCollectionView to
                // its SourceCollection. Other enumerables are used as given, and anything else
                // becomes an empty category list.
                if (values.Length > 1 && values[1] != null)
                {
                    if (values[1] is CollectionViewSource)
                        categories = (IEnumerable<object>)((CollectionViewSource)values[1]).Source;
                    else if (values[1] is ListCollectionView)
                        categories = (IEnumerable<object>)(((ListCollectionView)values[1]).SourceCollection);
                    else if (values[1] is IEnumerable<object>)
                        categories = values[1] as IEnumerable<object>;
                    else
                        categories = new LinkedList<object>();
                }
                else
                {
                    categories = new LinkedList<object>();
                }

                IEnumerable<object> responsibilities;

                // Same unwrapping for responsibilities, except that an unusable or absent value
                // becomes null. Null makes the wrapper run without an action item.
                if (values.Length > 2 && values[2] != null)
                {
                    if (values[2] is CollectionViewSource)
                        responsibilities = (IEnumerable<object>)((CollectionViewSource)values[2]).Source;
                    else if (values[2] is ListCollectionView)
                        responsibilities = (IEnumerable<object>)(((ListCollectionView)values[2]).SourceCollection);
                    else if (values[2] is IEnumerable<object>)
                        responsibilities = values[2] as IEnumerable<object>;
                    else
                        responsibilities = null;
                }
                else
                {
                    responsibilities = null;
                }

                return new HandlungsbedarfClass(entry, categories, responsibilities);
            }
            return null;
        }

        /// <summary>
        /// One-way only: edits go through the returned wrapper's setters, not through back
        /// conversion.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
