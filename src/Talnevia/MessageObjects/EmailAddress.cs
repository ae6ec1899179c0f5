/*
 * Pairs a display name with an address and renders them as the cleaned name followed by the
 * address in angle brackets, with no space between.
 */
using System;
using System.Linq;

namespace Talnevia.MessageObjects
{
    class EmailAddress
    {
        public string Name { get; set; }
        public string Address { get; set; }

        public EmailAddress(string name, string address)
        {
            Name = name;
            Address = address;
        }

        public override string ToString()
        {
            // Name is overwritten in place, so each call strips one more quote from each end:
            // "''Bob'" becomes "'Bob", then "Bob". A null Name throws here.
            if (Name.Length > 0 && Name.First() == '\'')
            {
                Name = Name.Substring(1);
            }

            if (Name.Length > 0 && Name.Last() == '\'')
            {
                Name = Name.Substring(0, Name.Length - 1);
            }

            Name = Name.Trim();

            return Name + "<" + Address + ">";
        }
    }
}
