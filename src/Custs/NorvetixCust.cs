/*
 * A person, keyed by a long, with the id the terminals sync by and the details each terminal keeps
 * a copy of.
 */
using Volo.Abp.Domain.Entities;

namespace Zalvotia.Ics.Face.Norvetix.Custs
{
    public class NorvetixCust : Entity<long>
    {
        public string AsyncId { get; set; }

        public string CustName { get; set; }

        public int CustSex { get; set; }

        public string CardNo { get; set; }

        public long FaceId { get; set; }
    }
}
