/*
 * Wraps one check line for a display grid. Each property reads through to the line and its catalog
 * item on every access, so a quantity merged in by AddPayCheck shows up without rebuilding the
 * view. Price and Sum therefore always reflect the item's current Price.
 */
namespace ObmeMex.Domain.Data.QBuster
{
    /// <summary>
    /// Строка чека для показа в таблице.
    /// </summary>
    public class PayCheckItemView
    {
        public PayCheckItemView(PayCheckItem item)
        {
            if (item == null) throw new System.ArgumentNullException("item");
            Item = item;
        }

        public PayCheckItem Item { get; private set; }

        public string ExtCode
        {
            get { return Item.Assortment.ExtCode; }
        }

        public string AssortmentName
        {
            get { return Item.Assortment.Name; }
        }

        public decimal Qty
        {
            get { return Item.Qty; }
        }

        public decimal Price
        {
            get { return Item.Assortment.Price; }
        }

        public decimal Sum
        {
            get { return Item.Sum; }
        }
    }
}
