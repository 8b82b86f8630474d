/*
 * Supplies criteria comparers for each kind of parameter value: numbers, strings and yes/no
 * values. Each call builds a new list of new instances, so a caller that changes its list does not
 * affect another caller's list.
 */
using System.Collections.Generic;
using MeldaBex.CommonControls.Filtering.Interfaces;

namespace MeldaBex.CommonControls.Filtering.Implementations.CriteriaComparers
{
    public class CriteriaProvider
    {
        /// <summary>
        /// Number comparers start with the exist and not-exist checks, followed by equality and
        /// ordering comparisons, in that order.
        /// </summary>
        public static List<ICriteriaComparer<object>> GetAllDoubleCriteriaComparers()
        {
            return new List<ICriteriaComparer<object>>()
            {
                new ParameterNotNullCriteriaComparer(),
                new ParameterNullCriteriaComparer(),
                new IsDoubleEqual(),
                new IsDoubleNotEqual(),
                new IsDoubleLess(),
                new IsDoubleLessOrEquals(),
                new IsDoubleGreater(),
                new IsDoubleGreaterOrEqauls()
            };
        }

        /// <summary>
        /// String comparers also begin with the exist and not-exist checks, then pair each match
        /// (equals, begins with, contains, ends with) with its negation.
        /// </summary>
        public static List<ICriteriaComparer<object>> GetAllStringCriteriaComparers()
        {            
            return new List<ICriteriaComparer<object>>()
            {
                new ParameterNotNullCriteriaComparer(),
                new ParameterNullCriteriaComparer(),                
                new IsStringEqual(),
                new IsStringNotEqual(),
                new IsStringBeginsWith(),
                new IsStringDoesNotBeginsWith(),
                new IsStringContains(),
                new IsStringDoesNotContains(),
                new IsStringEndsWith(),
                new IsStringDoesNotEndsWith()
            };
        }

        /// <summary>
        /// Yes/no values get only the two boolean comparers, without the exist and not-exist checks
        /// that the other lists start with.
        /// </summary>
        public static List<ICriteriaComparer<object>> GetAllYesNoCriterias()
        {
            return new List<ICriteriaComparer<object>>()
            {
                new BooleanYes(),
                new BooleanNo()
            };
        }
    }
}
