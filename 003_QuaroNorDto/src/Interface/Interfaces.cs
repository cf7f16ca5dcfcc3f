using System;
using System.Collections.Generic;
using ServiceStack;


namespace QuaroNor.Dto.Interface
{
    public enum DataQueryFilterOperator
    {
        In,
        Eq,
        Ne,
        Gt,
        Gte,
        Lt,
        Lte,
        /// <summary>
        /// BitsAllSet matches only when every bit set in Value is also set in the field.
        /// </summary>
        BitsAllSet

    }

    public enum DataQueryOrderByDirection
    {
        Asc,
        Desc

    }

    public interface IDataQuery : IDataQueryFilterList
    {
        string OrderBy { get; set; }
        DataQueryOrderByDirection? OrderByDirection { get; set; }
        /// <summary>
        /// A null Take leaves the number of returned rows unlimited at this level.
        /// </summary>
        int? Take { get; set; }

    }

    /// <summary>
    /// A data query whose rows are of type T.
    /// </summary>
    public interface IDataQuery<T> : IDataQuery
    {
    }

    /// <summary>
    /// Asks for the number of T rows that pass the filters.
    /// </summary>
    public interface IDataQueryForRecordCount<T> : IDataQueryFilterList
    {
    }

    public interface IDataQueryFilter
    {

        string Field { get; set; }
        DataQueryFilterOperator Operator { get; set; }
        string Value { get; set; }

    }

    public interface IDataQueryFilterList
    {

        List<DataQueryFilterDto> Filters { get; set; }

    }

    /// <summary>
    /// A request answered with a list of T, which comes back wrapped in a ResponseWithItemList.
    /// </summary>
    public interface IReturnItemList<T> : IReturn<ResponseWithItemList<T>>
    {
    }

    public interface IHasId
    {
        string Id { get; set; }

    }

    /// <summary>
    /// T is not used by this interface's members.
    /// </summary>
    public interface IHasParentId<T>
    {
        string ParentId { get; set; }

    }

   
    public interface IHasSubItems<T> where T : IHasId
    {
        List<T> SubItems { get; set; }

    }

   
    public interface IHasTimeStamp
    {
        DateTime TimeStamp { get; set; }

    }
}
