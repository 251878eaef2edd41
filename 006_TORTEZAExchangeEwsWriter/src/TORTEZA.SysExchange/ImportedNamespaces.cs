// Namespaces the EwsEngine slices and Constants.cs import but that hold nothing the writer uses: declared
// here so that their using directives resolve. Two of them hold the lower-case enums ExchWriterClassLibrary/EwsEngine.cs compares
// with the model's ContactItem.Importance/Sensitivity codes.
namespace TORTEZA.SysExchange { }
namespace TORTEZA.SysAttachments { }
namespace TORTEZA.SysRecipients { }
namespace TORTEZA.SysSender { }
namespace TORTEZA.SysMessagingItemProperties { }
namespace TORTEZA.AdExchange { }
namespace TORTEZA.MessageHelper { }
namespace TORTEZA.Utility { }
namespace TORTEZA.Writer.SysMessagingItems { }
namespace MessagingHelper { }
namespace SysWriterCommon { }
namespace Independentsoft.Exchange.RuleActions { }
namespace Independentsoft.Exchange.RuleConditions { }

namespace TORTEZA.SysMessageProperties
{
    /// <summary>Importance codes of the model's items.</summary>
    internal enum importance
    {
        /// <summary>
        /// The values follow the order of the EWS Importance enum, which the reader casts straight
        /// to int, so renumbering them would break the comparison.
        /// </summary>
        Low = 0,
        Normal = 1,
        High = 2
    }

    /// <summary>Sensitivity codes of the model's items.</summary>
    internal enum sensitivity
    {
        /// <summary>
        /// The values follow the order of the EWS Sensitivity enum, which the reader casts straight
        /// to int.
        /// </summary>
        Normal = 0,
        Personal = 1,
        /// <summary>
        /// The leading underscore is needed because private is a C# keyword.
        /// </summary>
        _private = 2,
        Confidential = 3
    }
}
