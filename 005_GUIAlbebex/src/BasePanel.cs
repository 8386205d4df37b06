/*
 * Base user control for panels. It keeps one delegate chain that subclasses fire through
 * RaiseHandler, and it gives default answers for which child is shown and which control holds
 * content, for subclasses to override.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public class BasePanel : UserControl
{
    private IContainer components;

    private BaseHandler _setTypeChangeDel;

    public BasePanel()
    {
        this.InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.AutoScaleMode = AutoScaleMode.Font;
    }

    /// <summary>
    /// Adds setHandler with a compare-and-swap loop: the combined chain is stored only if the field
    /// still holds the chain it was built from, otherwise the loop retries, so concurrent
    /// registrations are not lost.
    /// </summary>
    public void RegisterHandler(BaseHandler setHandler)
    {
        BaseHandler setTypeChangeDel = this._setTypeChangeDel;
        BaseHandler setTypeChangeDel2;
        do
        {
            setTypeChangeDel2 = setTypeChangeDel;
            BaseHandler value = (BaseHandler)Delegate.Combine(setTypeChangeDel2, setHandler);
            setTypeChangeDel = System.Threading.Interlocked.CompareExchange<BaseHandler>(ref this._setTypeChangeDel, value, setTypeChangeDel2);
        }
        while ((object)setTypeChangeDel != (object)setTypeChangeDel2);
    }

    /// <summary>
    /// Despite its name, this removes d from the chain through Delegate.Remove, using the same
    /// retry loop; removing a handler that was never added leaves the chain unchanged.
    /// </summary>
    public void AddHandler(BaseHandler d)
    {
        BaseHandler setTypeChangeDel = this._setTypeChangeDel;
        BaseHandler setTypeChangeDel2;
        do
        {
            setTypeChangeDel2 = setTypeChangeDel;
            BaseHandler value = (BaseHandler)Delegate.Remove(setTypeChangeDel2, d);
            setTypeChangeDel = System.Threading.Interlocked.CompareExchange<BaseHandler>(ref this._setTypeChangeDel, value, setTypeChangeDel2);
        }
        while ((object)setTypeChangeDel != (object)setTypeChangeDel2);
    }

    protected void RaiseHandler()
    {
        if (_setTypeChangeDel != null)
        {
            this._setTypeChangeDel();
        }
    }

    /// <summary>
    /// Returns the shared OverlayPanel while it is visible, else null; the visibility check creates
    /// that singleton if it doesn't exist yet.
    /// </summary>
    public virtual Control GetVisibleControl()
    {
        if (OverlayPanel.IsVisible())
        {
            return OverlayPanel.GetInstance();
        }
        return null;
    }

    /// <summary>
    /// No content area by default; subclasses return their own.
    /// </summary>
    public virtual Control GetContentControl()
    {
        return null;
    }

    public delegate void BaseHandler();
}
