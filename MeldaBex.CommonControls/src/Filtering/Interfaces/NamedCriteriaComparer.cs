namespace MeldaBex.CommonControls.Filtering.Interfaces
{
    /// <summary>
    /// Holds the comparers' Name in one class, so that a combo listing comparers of different
    /// classes reads every item's Name through the same property (Mono binds DisplayMember through
    /// the first item's class).
    /// </summary>
    public abstract class NamedCriteriaComparer
    {
        public string Name { get; set; }
    }
}
