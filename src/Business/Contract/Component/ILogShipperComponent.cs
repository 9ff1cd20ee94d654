/*
 * Ships logs; the second overload also takes an Exception.
 */
using System;

namespace pribeRel.Business.Contract.Component
{
    public interface ILogShipperComponent
    {
        void Ship();
        void Ship(Exception exception);
    }
}
