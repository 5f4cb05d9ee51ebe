/*
 * Callback delegate that receives an AcquisitionFilter and is named EventHandler within this
 * reports namespace.
 */
using System;
using Garrafen.Core;

namespace Garrafen.Mobile.Reports.AcquisitionReport
{
	public delegate void EventHandler(AcquisitionFilter filter);
}
