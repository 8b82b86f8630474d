using MeldaBex.CommonControls.Filtering.Interfaces;
using MeldaBex.CommonControls.ValueProviders.Interfaces;
using MeldaBex.Revit.WPFStyles.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace MeldaBex.CommonControls.Model
{
    /// <summary>
    /// Holds the user's chosen filter, condition, search term and and/or join for one filter row,
    /// raising change notifications for binding.
    /// </summary>
    public class FilterVmModel<T, TValue> : BindableBase
    {
        List<IFilterBy<T, TValue>> _availableFilters = new List<IFilterBy<T, TValue>>();
        /// <summary>
        /// Gets or sets the available filters.
        /// </summary>
        /// <value>The available filters.</value>
        public List<IFilterBy<T, TValue>> AvailableFilters
        {
            get
            {
                return _availableFilters;
            }
            set
            {
                SetProperty(ref _availableFilters, value);
            }
        }

        IFilterBy<T, TValue> _currentFilter;
        /// <summary>
        /// Gets the available criterias.
        /// </summary>
        /// <value>The available criterias.</value>
        public List<ICriteriaComparer<TValue>> AvailableCriterias
        {
            get
            {
                if(CurrentFilter != null)
                {
                    return CurrentFilter.Criterias;
                }
                else
                {
                    return new List<ICriteriaComparer<TValue>>();
                }
            }
           
        }

        /// <summary>
        /// Gets or sets the current filter.
        /// </summary>
        /// <value>The current filter.</value>
        public IFilterBy<T, TValue> CurrentFilter
        {
            get
            {
                return _currentFilter;
            }
            // Changing the filter changes the criteria list, so both dependent properties are
            // re-raised; the stored criteria is left as is and the getter re-checks it.
            set
            {
                SetProperty(ref _currentFilter, value);
                OnPropertyChanged("AvailableCriterias");
                OnPropertyChanged("CurrentCriteria");
            }
        }

        ICriteriaComparer<TValue> _currentCriteria;
        /// <summary>
        /// Gets or sets the current criteria.
        /// </summary>
        /// <value>The current criteria.</value>
        public ICriteriaComparer<TValue> CurrentCriteria
        {
            // Falls back to the first available criteria when nothing is chosen or the stored
            // choice's Guid is not among the new filter's criteria; this yields null when the list
            // is empty.
            get
            {
                // Matching is by Guid, not by reference, so an equivalent comparer instance from
                // another list still counts as selected.
                if (_currentCriteria == null || AvailableCriterias.All(x => x.Guid != _currentCriteria.Guid))
                {
                    return AvailableCriterias.FirstOrDefault();
                }
                return _currentCriteria;
            }
            set
            {
                SetProperty(ref _currentCriteria, value);
            }
        }


        string _currentSearchTerm;
        /// <summary>
        /// Gets or sets the current search term.
        /// </summary>
        /// <value>The current search term.</value>
        public string CurrentSearchTerm
        {
            get
            {
                return _currentSearchTerm;
            }
            set
            {
                SetProperty(ref _currentSearchTerm, value);
            }
        }

        /// <summary>
        /// Defaults to And, the first enum member, until set.
        /// </summary>
        FilterBooleanOperation _currentBooleanOperation;
        /// <summary>
        /// Gets or sets the current boolean operation.
        /// </summary>
        /// <value>The current boolean operation.</value>
        public FilterBooleanOperation CurrentBooleanOperation
        {
            get
            {
                return _currentBooleanOperation;
            }
            set
            {
                SetProperty(ref _currentBooleanOperation, value);
            }
        }




        private Visibility _booleanOperationVisibility;
        /// <summary>
        /// Gets or sets the boolean operation visibility.
        /// </summary>
        /// <value>The boolean operation visibility.</value>
        public Visibility BooleanOperationVisibility
        {
            get
            {
                return _booleanOperationVisibility;
            }
            set
            {
                SetProperty(ref _booleanOperationVisibility, value);
            }
        }
    }
}
