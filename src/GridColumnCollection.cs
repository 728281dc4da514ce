/*
 * A column list that is also its own view state manager. Columns inserted while tracking begin
 * tracking immediately. Saved state is an object array with one entry per column, in order, and
 * loading matches entries to columns by position.
 */
using System.Collections.ObjectModel;
using System.Web.UI;

namespace Ajax.Controls
{
    public class GridColumnCollection : Collection<GridColumn>, IStateManager
    {
        private bool _isTrackingViewState;

        #region Internal Methods

        /// <summary>
        /// Add and Insert both pass through here, so any column added after tracking starts has its
        /// later changes saved.
        /// </summary>
        protected override void InsertItem(int index, GridColumn item)
        {
            base.InsertItem(index, item);

            if (this.IsTrackingViewState)
                item.TrackViewState();
        }

        #endregion

        #region IStateManager Members

        public bool IsTrackingViewState
        {
            get { return _isTrackingViewState; }
        }

        public void LoadViewState(object state)
        {
            if (state != null)
            {
                object[] savedState = (object[])state;

                for (int i = 0; i < savedState.Length; i++)
                {
                    // Count grows by one on each append, so the index only reaches Count at the
                    // end of the list. With one existing column and two saved entries, i=0 loads
                    // into the existing column and i=1 appends a new one first. Columns beyond the
                    // saved length are left unchanged.
                    if (i == this.Count)
                    {
                        this.Add(new GridColumn());
                    }

                    this[i].LoadViewState(savedState[i]);
                }
            }
        }

        public object SaveViewState()
        {
            object[] state = new object[this.Count];

            for (int i = 0; i < this.Count; i++)
            {
                state[i] = this[i].SaveViewState();
            }

            return state;
        }

        public void TrackViewState()
        {
            _isTrackingViewState = true;

            foreach (GridColumn column in this)
            {
                column.TrackViewState();
            }
        }

        #endregion
    }
}
