namespace pribeRel.Business.Contract.Model
{
    /// <summary>
    /// A response without a body; only the location of the resource it created or changed.
    /// </summary>
    public class EmptyResponseModel : IBusinessApiResponseModel
    {
        /// <summary>
        /// Stored as given; nothing here checks that a location is present.
        /// </summary>
        public string ResourceLocation { get; }

        public EmptyResponseModel(string resourceLocation)
        {
            ResourceLocation = resourceLocation;
        }
    }
}
