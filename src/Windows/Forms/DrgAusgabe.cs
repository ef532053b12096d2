/*
 * Declares the handler signature for events carrying DrgAusgabeEventArgs.
 */
using System;

namespace Draveza.Windows.Forms
{
	public delegate void DrgAusgabeEventHandler(Object Sender, DrgAusgabeEventArgs Args);

}
