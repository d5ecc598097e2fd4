/*
 * Declares one event, OnSystemChongLieGrid, carrying an int and a double.
 */
using System;

namespace AppCore.Controllers
{
    public interface IPVPFightController
    {
        event Action<int, double> OnSystemChongLieGrid;
    }
}
