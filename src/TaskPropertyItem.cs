/*
 * Wraps a task property for display. Value and Caption both take the property's name at
 * construction, and ToString returns Caption, so a list that shows items by their string form
 * shows the name.
 */
using PELDEBEX.ServerCluster.Task;
using PELDEBEX.ServerCluster.Common;

namespace PELDEBEX.Library.SearchIndex
{
    public class TaskPropertyItem
    {
        #region Construction

        /// <summary>
        /// The property must not be null, because its Name is read here.
        /// </summary>
        public TaskPropertyItem(TaskProperty property)
        {
            Property = property;
            Value = property.Name;
            Caption = property.Name;
        }
        #endregion Construction

        #region Properties

        public TaskProperty Property { get; private set; }
        public string Value { get; private set; }
        public string Caption { get; private set; }
        #endregion Properties

        #region Operations

        public override string ToString()
        {
            return (Caption);
        }
        #endregion Operations
    }
}
