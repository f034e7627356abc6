namespace tellatro.e_Sklepy.PrestaShop.Model.Other
{
    /// <summary>
    /// An order with its customer, addresses and parcel locker, as handed to the integrator.
    /// </summary>
    public class DownloadOrderRequestModel
    {
        public order Order { get; set; }
        public customer Customer { get; set; }
        public bool CustomerIsGuest { get; set; }
        public address InvoiceAddress { get; set; }
        public address DeliveryAddress { get; set; }
        public ParcelLocker ParcelLocker { get; set; }
    }
}
