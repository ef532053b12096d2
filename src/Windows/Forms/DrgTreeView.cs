/*
 * Declares the handler signature for events carrying DrgTreeViewEventArgs.
 */
using System;

namespace Draveza.Windows.Forms
{
	public delegate void DrgTreeViewEventHandler(Object Sender, DrgTreeViewEventArgs args);

	
}
