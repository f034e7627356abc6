// Stand-in for the host ERP (Soneta.Towary): the goods table. Only what the add-ons call.
using Soneta.Business;

namespace Soneta.Towary
{
    public class Towar : GuidedRow
    {
        public string Kod { get => Get<string>(); set => Set(value); }
        public string Nazwa { get => Get<string>(); set => Set(value); }
        public override string ToString() => Kod;
    }
}
