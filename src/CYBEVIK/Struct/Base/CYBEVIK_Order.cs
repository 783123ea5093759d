namespace CYBEVIK.Struct.Base
{
    /// <summary>
    /// An element that CYBEVIK_Sorter orders by getOrder().
    /// </summary>
    public interface CYBEVIK_Order
    {
        int getOrder();
    }
}
