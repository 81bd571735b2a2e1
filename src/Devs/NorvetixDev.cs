/*
 * A face-recognition terminal, keyed by a string, with its serial and the version, update time and
 * counts of the people it holds.
 */
using System;
using Volo.Abp.Domain.Entities;

namespace Zalvotia.Ics.Face.Norvetix.Devs
{
    public class NorvetixDev : Entity<string>
    {
        public string DevSn { get; set; }

        public int CustVer { get; set; }

        public DateTime? CustLastUpdateTime { get; set; }

        public int CustCount { get; set; }

        public int FaceCount { get; set; }
    }
}
