/*
 * Builds the rows of a sort popup. getSorting picks a caption list by sort type and numbers its
 * captions from 1, so each row's SortId is its position as text. Any other type, null included,
 * gets the ten-caption default list.
 */
using System.Collections.Generic;
using System.Linq;

namespace SalesOrders.Models
{
    /// <summary>
    /// A row of a sort popup: SortId is the Tag that the page's Asc and Desc buttons test.
    /// </summary>
    public class SortingModel
    {
        public string SortId { get; set; }
        public string SortDescription { get; set; }

        public List<SortingModel> getSorting(string sortType)
        {
            string[] captions;
            switch (sortType)
            {
                case "ord_single":
                    captions = new[] { "Α/Α", "Αριθμός Παραγγελίας", "Σύνολο", "Παραστατικό" };
                    break;
                case "ord_multi":
                    captions = new[] { "Πελάτης", "Α/Α", "Αριθμός Παραγγελίας", "Σύνολο", "Παραστατικό" };
                    break;
                case "items":
                    captions = new[] { "Περιγραφή", "Κωδικός" };
                    break;
                default:
                    captions = new[] { "Α/Α", "Περιγραφή", "Κωδικός", "Τιμή", "Ποσότητα Β", "Ποσότητα Α", "Αξία",
                                       "Έκπτωση %", "Έκπτωση 2", "Καθαρή Αξία" };
                    break;
            }
            // For "items" this gives SortId "1" to the first caption and "2" to the second, so
            // reordering a list changes the id that each caption carries.
            return captions.Select((c, i) => new SortingModel { SortId = (i + 1).ToString(), SortDescription = c }).ToList();
        }
    }
}
