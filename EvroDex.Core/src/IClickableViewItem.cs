/*
 * View item that exposes a command to run when it is clicked.
 */
using System.Windows.Input;

namespace EvroDex.Core
{
	public interface IClickableViewItem
	{
		ICommand Command { get; }
	}
}
