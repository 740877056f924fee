/*
 * Pipeline event handler that returns a bool and takes EventArgs-derived data.
 */
using System;

namespace BattleTech.Network.Services.Pipeline
{
    public delegate bool HTTPEventHandler<TEventArgs>(IPipeline pipeline, TEventArgs e) where TEventArgs : EventArgs;
}
