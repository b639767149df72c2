/*
 * Groups an ordered array of person-info rows under one caption.
 */
namespace Priletra.life.Content.Allgemein
{
    public class PersonInfoGroupModel
    {
        public PersonInfoGroupModel(string Caption, PersonInfoRowModel[] Rows)
        {
            this.Caption = Caption;
            this.Rows = Rows;
        }

        public string Caption { get; set; }
        public PersonInfoRowModel[] Rows { get; set; }
    }
}
