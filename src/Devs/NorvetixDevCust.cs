/*
 * A terminal authorization: which person may use which terminal, with the terminal's copy of the
 * person's details and the version of that copy.
 */
using System;
using Volo.Abp.Domain.Entities;

namespace Zalvotia.Ics.Face.Norvetix.Devs
{
    public class NorvetixDevCust : Entity<Guid>
    {
        public string DevSn { get; set; }

        public long CustId { get; set; }

        public string CustName { get; set; }

        public int CustSex { get; set; }

        public string CardNo { get; set; }

        public long FaceId { get; set; }

        public int Ver { get; set; }
    }
}
