/*
 * Supplies a page's title and image path; owners must dispose it.
 */
using System;

namespace BELLETIA.Dojo.Base.Interfaces
{
    public interface IOfficePageData : IDisposable
    {
        string Title { get; }
        string PageImageFullPath { get; }
    }
}
