/*
 * A city entry: name, id, and row, column and column-span numbers.
 */
namespace Fenmerio.Models
{
    public class City
    {

        public string Name { get; set; }

        public int Row { get; set; }
        public int Column { get; set; }
        public int ColSpan { get; set; }

        public int Id { get; set; }

    }
}
