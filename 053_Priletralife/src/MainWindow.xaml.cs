/*
 * Turns a list of image entries into XML text and back. LoadString deserializes a string into an
 * ImageListClass, and GetString writes one out as UTF-8 XML; both get their serializer from
 * ManagedXmlSerializer.Create. Each entry holds a name, a document ID and a description, and
 * raises PropertyChanged on every set, so the list and its items can be bound in WPF.
 */
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Xml;

using Priletra.life.ViewModels;

using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Priletra.life
{
    [System.Serializable()]
    public class ImageListClass : ObservableCollection<ImageListEntryClass>
    {
        public static ImageListClass LoadString(string data)
        {
            // A null or empty string yields an empty list instead of going to the deserializer.
            if (string.IsNullOrEmpty(data))
                return new ImageListClass();

            var serializer = ManagedXmlSerializer.Create(typeof(ImageListClass));
            var reader = new System.IO.StringReader(data);
            return (ImageListClass)serializer.Deserialize(reader);
        }

        public static string GetString(ImageListClass o)
        {
            using (Stream stream = new MemoryStream())
            {
                var sb = new StringBuilder();
                var serializer = ManagedXmlSerializer.Create(typeof(ImageListClass));
                var writer = new XmlTextWriter(stream, Encoding.UTF8);

                // Serialize and Flush run while holding the serializer instance's lock, so two
                // threads sharing that instance don't write at the same time.
                lock (serializer)
                {
                    serializer.Serialize(writer, o);

                    writer.Flush();
                }

                // The writer has left the position at the end, so the stream is rewound before it
                // is read back as text.
                stream.Seek(0, SeekOrigin.Begin);

                return new StringBuilder(new StreamReader(stream, Encoding.UTF8).ReadToEnd()).ToString();
            }
        }
    }

    [System.Serializable()]
    public class ImageListEntryClass : System.ComponentModel.INotifyPropertyChanged
    {
        private string _Name;
        private int _DocumentID;
        private string _Description;

        public string Name
        {
            get { return _Name; }

            set
            {
                _Name = value;

                Changed("Name");
            }
        }

        public int DocumentID
        {
            get { return _DocumentID; }

            set
            {
                _DocumentID = value;

                Changed("DocumentID");
            }
        }

        public string Description
        {
            get { return _Description; }

            set
            {
                _Description = value;

                Changed("Description");
            }
        }

        //Code-Snippet für Änderungsbenachrichtigung
        public void Changed(string Propertyname)
        {
            // Raised on every set, even when the value is unchanged, and only when something has
            // subscribed.
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(Propertyname));
        }

        //Code-Snippet für Änderungsbenachrichtigung
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    }
}
