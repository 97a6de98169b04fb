/*
 * EvaluationStrategy subtype whose empty constructor adds no behaviour of its own.
 */
using UnityEngine;


    public class Union : EvaluationStrategy {

        public Union()
        {

        }
    
    }
