// Stand-in for DevExpress' shared option bags and view appearances: designer settings kept as plain properties that tell their owner when they change.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using DevExpress.Utils;

namespace DevExpress.Utils.Controls
{
    /// <summary>A bag of settings; the owner is told of each change so it can show it.</summary>
    public class BaseOptions
    {
        private readonly Dictionary<string, object> m_values = new Dictionary<string, object>();
        internal event EventHandler Changed;

        protected T Get<T>(T defaultValue, [CallerMemberName] string name = null)
        {
            object v;
            return m_values.TryGetValue(name, out v) ? (T)v : defaultValue;
        }

        protected void Set<T>(T value, [CallerMemberName] string name = null)
        {
            object old;
            if (m_values.TryGetValue(name, out old) && Equals(old, value)) return;
            m_values[name] = value;
            // Listeners get no details here, whereas DevExpress BaseOptions reports the changed
            // option's name with its old and new values.
            if (Changed != null) Changed(this, EventArgs.Empty);
        }
    }
}

namespace DevExpress.Utils
{
    /// <summary>The appearances of the parts of a grid, tree list or card view.</summary>
    public class ViewAppearances
    {
        private readonly Dictionary<string, AppearanceObject> m_items = new Dictionary<string, AppearanceObject>();
        internal event EventHandler Changed;

        private AppearanceObject A([CallerMemberName] string name = null)
        {
            AppearanceObject a;
            if (!m_items.TryGetValue(name, out a))
            {
                a = new AppearanceObject();
                a.Changed += delegate { if (Changed != null) Changed(this, EventArgs.Empty); };
                m_items[name] = a;
            }
            return a;
        }

        public AppearanceObject Empty { get { return A(); } }
        public AppearanceObject EvenRow { get { return A(); } }
        public AppearanceObject FilterCloseButton { get { return A(); } }
        public AppearanceObject FilterPanel { get { return A(); } }
        public AppearanceObject FocusedCell { get { return A(); } }
        public AppearanceObject FocusedRow { get { return A(); } }
        public AppearanceObject FooterPanel { get { return A(); } }
        public AppearanceObject GroupButton { get { return A(); } }
        public AppearanceObject GroupFooter { get { return A(); } }
        public AppearanceObject HeaderPanel { get { return A(); } }
        public AppearanceObject HideSelectionRow { get { return A(); } }
        public AppearanceObject HorzLine { get { return A(); } }
        public AppearanceObject OddRow { get { return A(); } }
        public AppearanceObject Preview { get { return A(); } }
        public AppearanceObject Row { get { return A(); } }
        public AppearanceObject SelectedRow { get { return A(); } }
        public AppearanceObject TreeLine { get { return A(); } }
        public AppearanceObject VertLine { get { return A(); } }
    }
}
