/*
 * An access record, keyed by a Guid: the terminal, record number, card, person code, temperature,
 * face image and remarks of one pass.
 */
using System;
using Volo.Abp.Domain.Entities;

namespace Zalvotia.Ics.Face.Norvetix.Records
{
    public class NorvetixRecord : Entity<Guid>
    {
        public string DevSn { get; set; }

        public string RecordNo { get; set; }

        public string CardNo { get; set; }

        public string CustCode { get; set; }

        public string Temp { get; set; }

        public string FaceImageUrl { get; set; }

        public string Remark { get; set; }

        public string Back1 { get; set; }
    }
}
