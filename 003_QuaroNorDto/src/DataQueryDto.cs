/*
 * Carry a data query as plain values: a list of field/operator/value filters, an optional sort
 * field and direction, and an optional row limit. Nothing here interprets the operators.
 */
using QuaroNor.Dto.Interface;
using System.Collections.Generic;

namespace QuaroNor.Dto {
    public class DataQueryFilterDto : IDataQueryFilter {
        public DataQueryFilterDto(string field, DataQueryFilterOperator @operator, string value) {
            Field = field;
            Operator = @operator;
            Value = value;
        }

        public string Field { get; set; }

        public DataQueryFilterOperator Operator { get; set; }

        public string Value { get; set; }
    }

    public class DataQueryFilterListDto : IDataQueryFilterList {
        public List<DataQueryFilterDto> Filters { get; set; }
    }

    public class DataQueryDto : IDataQuery {
        /// <summary>
        /// Leaves Filters null, not empty, and all other members null.
        /// </summary>
        public DataQueryDto() { }

        /// <summary>
        /// Shorthand for a single-filter query; ("Name", op, "x") gives Filters with one entry and,
        /// unless passed, null OrderBy, OrderByDirection and Take.
        /// </summary>
        public DataQueryDto(string field, DataQueryFilterOperator @operator, string value, string orderBy = null, DataQueryOrderByDirection? orderByDirection = null, int? take = null) {
            Filters = new List<DataQueryFilterDto> { new DataQueryFilterDto(field, @operator, value) };
            OrderBy = orderBy;
            OrderByDirection = orderByDirection;
            Take = take;
        }

        /// <summary>
        /// Stores the caller's list itself, so later changes to it show in Filters; Take is always
        /// set here, never null.
        /// </summary>
        public DataQueryDto(List<DataQueryFilterDto> filters, string orderBy, DataQueryOrderByDirection? orderByDirection, int take) {
            Filters = filters;
            OrderBy = orderBy;
            OrderByDirection = orderByDirection;
            Take = take;
        }

        public List<DataQueryFilterDto> Filters { get; set; }

        public string OrderBy { get; set; }

        public DataQueryOrderByDirection? OrderByDirection { get; set; }

        public int? Take { get; set; }
    }
}
