/*
 * Simple id-and-text pair; Producer holds one outside its JSON.
 */
namespace tellatro.e_Sklepy.Shoper.Model.Producers
{
    public class InternalProducer
    {
        public int Id { get; set; }
        public string Value { get; set; }
    }
}
