// Stands in for the EWS Managed API (Microsoft.Exchange.WebServices.Data): property definitions and the search filters
// FindItems applies to the items of the ExchangeOnline server folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ExchangeOnlineStandIn;

namespace Microsoft.Exchange.WebServices.Data
{
    /// <summary>A property that searches and property sets name.</summary>
    public abstract class PropertyDefinitionBase
    {
        /// <summary>The property's text value on a server item.</summary>
        internal abstract string ValueOf(ServerItem p_Item);
    }

    /// <summary>An item property kept under a name of the server folder.</summary>
    public class PropertyDefinition : PropertyDefinitionBase
    {
        internal PropertyDefinition(string p_strName)
        {
            Name = p_strName;
        }

        public string Name { get; private set; }

        internal override string ValueOf(ServerItem p_Item)
        {
            return Name == "Id" ? p_Item.Id : p_Item.Get(Name);
        }
    }

    /// <summary>Properties of every item.</summary>
    public static class ItemSchema
    {
        public static readonly PropertyDefinition Id = new PropertyDefinition("Id");
        public static readonly PropertyDefinition DateTimeReceived = new PropertyDefinition(PropertyNames.DateTimeReceived);
    }

    /// <summary>How the filters of a collection combine.</summary>
    public enum LogicalOperator
    {
        And,
        Or
    }

    /// <summary>A condition on items.</summary>
    public abstract class SearchFilter
    {
        internal abstract bool Matches(ServerItem p_Item);

        #region Relational filters
        /// <summary>Compares a property with a value: as dates when both read as dates, else as text.</summary>
        public abstract class RelationalFilter : SearchFilter
        {
            private readonly PropertyDefinitionBase m_Property;
            private readonly object m_Value;

            protected RelationalFilter(PropertyDefinitionBase p_Property, object p_Value)
            {
                m_Property = p_Property;
                m_Value = p_Value;
            }

            /// <summary>True when the comparison result (item value against filter value) passes.</summary>
            protected abstract bool Accepts(int p_iComparison);

            /// <summary>
            /// This stub applies the filter to the items itself, comparing as dates when both sides
            /// read as dates and otherwise as ordinal text; in EWS the Exchange server applies the
            /// filter, by the property's type.
            /// </summary>
            internal override bool Matches(ServerItem p_Item)
            {
                string l_strItemValue = m_Property.ValueOf(p_Item);
                if (l_strItemValue == null)
                    return false;
                DateTime? l_dtItem = ReadDate(l_strItemValue);
                DateTime? l_dtFilter = m_Value is DateTime ? (DateTime)m_Value : ReadDate(Convert.ToString(m_Value, CultureInfo.InvariantCulture));
                if (l_dtItem.HasValue && l_dtFilter.HasValue)
                    return Accepts(l_dtItem.Value.CompareTo(l_dtFilter.Value));
                return Accepts(string.CompareOrdinal(l_strItemValue, Convert.ToString(m_Value, CultureInfo.InvariantCulture)));
            }

            /// <summary>Reads a date leniently (any culture's time separator); UTC dates become local.</summary>
            private static DateTime? ReadDate(string p_strValue)
            {
                DateTime l_dtValue;
                string l_strValue = p_strValue;
                int l_iTime = l_strValue.IndexOf('T');
                if (l_iTime > 0 && l_strValue.IndexOf(':') < 0)
                    l_strValue = l_strValue.Substring(0, l_iTime) + l_strValue.Substring(l_iTime).Replace('.', ':');
                if (!DateTime.TryParse(l_strValue, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out l_dtValue)
                    && !DateTime.TryParse(p_strValue, CultureInfo.CurrentCulture, DateTimeStyles.RoundtripKind, out l_dtValue))
                    return null;
                return l_dtValue.Kind == DateTimeKind.Utc ? l_dtValue.ToLocalTime() : l_dtValue;
            }
        }

        public class IsGreaterThan : RelationalFilter
        {
            public IsGreaterThan(PropertyDefinitionBase p_Property, object p_Value) : base(p_Property, p_Value) { }
            protected override bool Accepts(int p_iComparison) { return p_iComparison > 0; }
        }

        public class IsGreaterThanOrEqualTo : RelationalFilter
        {
            public IsGreaterThanOrEqualTo(PropertyDefinitionBase p_Property, object p_Value) : base(p_Property, p_Value) { }
            protected override bool Accepts(int p_iComparison) { return p_iComparison >= 0; }
        }

        public class IsLessThanOrEqualTo : RelationalFilter
        {
            public IsLessThanOrEqualTo(PropertyDefinitionBase p_Property, object p_Value) : base(p_Property, p_Value) { }
            protected override bool Accepts(int p_iComparison) { return p_iComparison <= 0; }
        }
        #endregion

        /// <summary>Filters joined by And or Or.</summary>
        public class SearchFilterCollection : SearchFilter
        {
            private readonly List<SearchFilter> m_Filters = new List<SearchFilter>();

            public SearchFilterCollection(LogicalOperator p_LogicalOperator)
            {
                LogicalOperator = p_LogicalOperator;
            }

            public LogicalOperator LogicalOperator { get; set; }

            public void Add(SearchFilter p_Filter)
            {
                m_Filters.Add(p_Filter);
            }

            internal override bool Matches(ServerItem p_Item)
            {
                return LogicalOperator == LogicalOperator.And ? m_Filters.All(f => f.Matches(p_Item)) : m_Filters.Any(f => f.Matches(p_Item));
            }
        }
    }
}
