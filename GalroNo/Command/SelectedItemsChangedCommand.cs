/*
 * Generic selection-forwarding command: the caller supplies a setter, and each execution hands it
 * the IList parameter as a deferred, typed sequence over that same list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using IreneMVVMExtensions.Commands;

namespace GalroNo.Command;

public class SelectedItemsChangedCommand<TItem> : CommandBase
{
  private readonly Action<IEnumerable<TItem>> _setter;

  public SelectedItemsChangedCommand(Action<IEnumerable<TItem>> setter) { _setter = setter; }

  public override void Execute(object? parameter)
  {
    var selectedItems = (IList)parameter!;
    _setter(selectedItems.Cast<TItem>());
  }
}
