/*
 * Declares the QuizCycle type, which has no fields or methods.
 */
using UnityEngine;

public class QuizCycle
{

}
