/*
 * SelectionStrategy subtype whose empty constructor adds no behaviour of its own.
 */
using UnityEngine;

    public class OrderOptions : SelectionStrategy {

        public OrderOptions()
        {

        }
    }
