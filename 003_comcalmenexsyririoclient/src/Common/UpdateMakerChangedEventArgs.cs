/*
 * Carries the data for an UpdateMakerChanged event: a MenuID and a Remove flag, both fixed at
 * construction and exposed read-only.
 */
using System;
using System.Windows;
using com.calmenex.syririo.client.Common.Enums;

namespace com.calmenex.syririo.client.Common
{
    public delegate void UpdateMakerChanged(object sender, UpdateMakerChangedEventArgs e);

    public class UpdateMakerChangedEventArgs : EventArgs
    {
        private Enums.MenuID type;
        private bool remove;

        public Enums.MenuID Type
        {
            get { return this.type; }
        }

        public bool Remove
        {
            get { return this.remove; }
        }

        /// <summary>
        /// Stores both values once; there are no setters, so every handler sees exactly what the
        /// raiser passed.
        /// </summary>
        public UpdateMakerChangedEventArgs(Enums.MenuID type, bool remove)
        {
            this.type = type;
            this.remove = remove;
        }
    }
}
