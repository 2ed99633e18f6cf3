/*
 * Rendering choices for paper size, output type and resolution, serialized under the contract
 * names PaperSize, OutputType and Resolution. A plain EnumMember sends the member name, such as
 * "LETTER".
 */
using System.Runtime.Serialization;

namespace BRIRONIX.Entity.Job
{
    [DataContract( Name = "PaperSize" )]
    public enum RenderPaperSize
    {
        [EnumMember]
        A4 = 0,
        [EnumMember]
        LETTER = 1,
        [EnumMember]
        LEGAL = 2
    }

    [DataContract( Name = "OutputType" )]
    public enum RenderOutputType
    {
        [EnumMember]
        G3 = 0,
        [EnumMember]
        G4 = 1,
    }

    [DataContract( Name = "Resolution" )]
    public enum RenderResolution
    {
        [EnumMember]
        STANDARD = 0,
        [EnumMember]
        FINE = 1
    }
}
