/*
 * A ButtonBase subclass whose overridden Action is empty, so invoking it does nothing.
 */
using System;

public class DummyButton : ButtonBase
{
protected override void Action()
{
// заглушка
}
}
