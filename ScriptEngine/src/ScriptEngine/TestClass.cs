/*
 * Holds a quantity, a price and a table of integers keyed by string, reached through the indexer.
 */
using System.Collections.Generic;


namespace ScriptEngine
{
    public class TestClass
    {
        int quantity;
        decimal price;
        public int Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }
        public decimal Price
        {
            get { return price; }
            set { price = value; }
        }
        public int this[string s]
        {
            // Reading a key that was never set throws KeyNotFoundException, while the setter adds
            // it.
            get { return dic[s]; }
            set
            {
                if (dic.ContainsKey(s)) { dic[s] = value; }
                else { dic.Add(s, value); }
            }
        }
        Dictionary<string, int> dic = new Dictionary<string, int>();
        public TestClass() { }
        public TestClass(decimal price)
        {
            this.price = price;
        }
        public void Print() { }
        public void IncrementQuantity()
        {
            quantity++;
        }
        public void ApplyTax(decimal percentage)
        {
            // The percentage is in hundredths: a price of 200 with 5 becomes 200 + 10 = 210.
            price += ((price * percentage) / 100m);
        }
    }
}
