namespace tellatro.e_Sklepy.PrestaShop.Model.Other
{
    /// <summary>
    /// The InPost parcel locker chosen for an order, e.g. name "KRA01M".
    /// </summary>
    public class ParcelLocker
    {
        public string name { get; set; }
        public string description { get; set; }
        public string street { get; set; }
        public string building_number { get; set; }
        public string post_code { get; set; }
        public string city { get; set; }
    }
}
