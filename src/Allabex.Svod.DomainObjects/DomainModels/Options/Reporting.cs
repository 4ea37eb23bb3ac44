/*
 * Print options model; it is passed into OpenSavedFormByHyperLink and adds no members of its own.
 */
using System;
using Allabex.Core.DomainModels.Abstract;

namespace Allabex.Svod.DomainModels.Options.Reporting
{
	public class PrintOptionsModel : SimpleModelBase { }
}
