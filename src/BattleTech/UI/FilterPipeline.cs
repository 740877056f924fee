using System.Collections.Generic;
using System.Linq;

namespace BattleTech.UI {

    /// <summary>
    /// Runs filters in registration order. Nothing executes until the result is enumerated, and
    /// each enumeration runs the whole chain again.
    /// </summary>
    public class SingleThreadedFilterPipeline<T1> : IFilterPipeline<T1> {

        private readonly List<IFilter<T1>> _filters = new List<IFilter<T1>>(); 

        public SingleThreadedFilterPipeline(IEnumerable<IFilter<T1>> filters) {
            // Copies the list, so later builder changes do not alter pipelines already built.
            _filters.AddRange(filters);
        }

        public IEnumerable<T1> Filter(IEnumerable<T1> datasource) {

            foreach (var filter in _filters) {
                // Wraps the previous sequence, so each filter consumes the output of the one
                // before it.
                datasource = filter.Execute(datasource);
            }

            return datasource;
        }

    }

    /**
     * Using a using a chaining pattern to generate a pipeline instance. The idea is to write an execute function 
     * that takes in an enumerable list and return an enumerable list. Each filter will be given the next filter's 
     * enumerable list. It's the compositional design pattern.
     * 
     * eg - chain filter 1's output into filter 2's input..
     *    - chain filter 2's output into filter 3's input...
     *    - provide filter 1 with original input datasource.
     *    
     *    Each filter behaves like an iterator and only does work
     *    if a value from the output is requested. End result is a minimal amount of code doing the minimal amount of work,
     *    if rebuilt in a different language would look like move semantics.    
     *    
     */
    public class FilterPipelineBuilder<T1> {

        private List<IFilter<T1>> _registeredFilters = new List<IFilter<T1>>();

        /// <summary>
        /// Protected, so instances come from Create or from subclasses.
        /// </summary>
        protected FilterPipelineBuilder() {
        }

        public static FilterPipelineBuilder<T1> Create() {
            return new FilterPipelineBuilder<T1>();
        }

        public FilterPipelineBuilder<T1> RegisterFilter(IFilter<T1> filter) {
            _registeredFilters.Add(filter);
            return this;
        }

        /// <summary>
        /// Matches the exact runtime type only and replaces just the first match. The new filter is
        /// appended at the end, which changes its position in the order.
        /// </summary>
        public FilterPipelineBuilder<T1> ReplaceOrAddFilter<TFilter>(TFilter filter) where TFilter : IFilter<T1> {
            var oldFilter = _registeredFilters.FirstOrDefault(f => f.GetType() == typeof(TFilter));

            if (oldFilter != null) {
                _registeredFilters.Remove(oldFilter);
            }

            _registeredFilters.Add(filter);

            return this;
        }

        public FilterPipelineBuilder<T1> RemoveFilters(params System.Type[] filterTypes) {

            foreach (var filterType in filterTypes) {
                // Removes only the first registered instance of each listed type.
                var oldFilter = _registeredFilters.FirstOrDefault(f => f.GetType() == filterType);

                if (oldFilter != null) {
                    _registeredFilters.Remove(oldFilter);
                }
            }

            return this;
        }

        public IFilterPipeline<T1> ToPipeline() {
            return new SingleThreadedFilterPipeline<T1>(_registeredFilters);
        }
    }
}
