/*
 * Gives the signed-in user the same owner-scoped create, read, update and delete flow for Bugdet
 * rows, held in the Bugdets set. Each row pairs a Categorie with a MontantAlloue. Every action
 * requires the "IdUtilisateur" session key, and every lookup matches both the id and that owner,
 * so foreign rows answer 404. POST handlers force IdUtilisateur from the session, and successful
 * writes return to the budget list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using FamilyBudget.Models;
using Microsoft.EntityFrameworkCore;
using FamilyBudget.Data;

namespace FamilyBudget.Controllers
{
    public class BudgetController : Controller
    {
        /// <summary>
        /// Shared by all queries of one request and released in Dispose below.
        /// </summary>
        private readonly ApplicationDbContext _context = new ApplicationDbContext();

        // GET: Budget
        public IActionResult budget()
        {
            if (HttpContext.Session.GetString("IdUtilisateur") == null)
            {
                return RedirectToAction("Login","Compte");
            }
            // Only budgets whose IdUtilisateur equals the session id reach the list view; the
            // query runs synchronously.
            return View(_context.Bugdets.Where(b => b.IdUtilisateur == int.Parse(HttpContext.Session.GetString("IdUtilisateur"))).ToList());
        }

        // GET: Budget/Details/5
        public async Task<IActionResult> Details(int? id)
        {
            if (HttpContext.Session.GetString("IdUtilisateur") == null)
            {
                return RedirectToAction("Login", "Compte");
            }
            if (id == null)
            {
                return NotFound();
            }

            // The owner condition makes another user's budget indistinguishable from a missing
            // one.
            var budget = await _context.Bugdets
                .FirstOrDefaultAsync(m => m.IdBudget == id && m.IdUtilisateur == int.Parse(HttpContext.Session.GetString("IdUtilisateur")));
            if (budget == null)
            {
                return NotFound();
            }

            return View(budget);
        }

        // GET: Budget/Create
        public IActionResult Create()
        {
            if (HttpContext.Session.GetString("IdUtilisateur") == null)
            {
                return RedirectToAction("Login", "Compte");
            }
            return View();
        }

        // POST: Budget/Create
        // To protect from overposting attacks, enable the specific properties you want to bind to.
        // For more details, see http://go.microsoft.com/fwlink/?LinkId=317598.
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Create([Bind("IdUtilisateur,Categorie,MontantAlloue")] Bugdet budget)
        {
            if (HttpContext.Session.GetString("IdUtilisateur") == null)
            {
                return RedirectToAction("Login", "Compte");
            }
            // Overwrites the posted owner before validation, so a budget is always created for the
            // signed-in user.
            budget.IdUtilisateur = int.Parse(HttpContext.Session.GetString("IdUtilisateur"));
            if (ModelState.IsValid)
            {
                _context.Add(budget);
                await _context.SaveChangesAsync();
                // nameof(budget) takes the name of the bound parameter, not of the action. Its
                // text "budget" equals the list action's name, so the redirect reaches the budget
                // list.
                return RedirectToAction(nameof(budget));
            }
            return View(budget);
        }

        // GET: Budget/Edit/5
        public async Task<IActionResult> Edit(int? id)
        {
            if (HttpContext.Session.GetString("IdUtilisateur") == null)
            {
                return RedirectToAction("Login", "Compte");
            }
            

            if (id == null)
            {
                return NotFound();
            }

            // FindAsync searches by key only; ownership is compared on the next line.
            var budget = await _context.Bugdets.FindAsync(id);
            if (budget == null || budget.IdUtilisateur != int.Parse(HttpContext.Session.GetString("IdUtilisateur")))
            {
                return NotFound();
            }
            return View(budget);
        }

        // POST: Budget/Edit/5
        // To protect from overposting attacks, enable the specific properties you want to bind to.
        // For more details, see http://go.microsoft.com/fwlink/?LinkId=317598.
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Edit(int id, [Bind("IdBudget,IdUtilisateur,Categorie,MontantAlloue")] Bugdet budget)
        {
            if (HttpContext.Session.GetString("IdUtilisateur") == null)
            {
                return RedirectToAction("Login", "Compte");
            }
            budget.IdUtilisateur = int.Parse(HttpContext.Session.GetString("IdUtilisateur"));
            // Fails when the route id and the posted IdBudget differ, or when the id is not owned
            // by the session user. Any does not track the row, so the later Update attaches the
            // posted entity without a tracking conflict.
            if (id != budget.IdBudget || !_context.Bugdets.Any(b => b.IdBudget == id && b.IdUtilisateur == budget.IdUtilisateur))
            {
                return NotFound();
            }

            if (ModelState.IsValid)
            {
                // All bound columns, Categorie and MontantAlloue included, are written as posted.
                _context.Update(budget);
                await _context.SaveChangesAsync();
                return RedirectToAction(nameof(budget));
            }
            return View(budget);
        }

        // GET: Budget/Delete/5
        public async Task<IActionResult> Delete(int? id)
        {
            if (HttpContext.Session.GetString("IdUtilisateur") == null)
            {
                return RedirectToAction("Login", "Compte");
            }
            if (id == null)
            {
                return NotFound();
            }

            var budget = await _context.Bugdets
                .FirstOrDefaultAsync(m => m.IdBudget == id && m.IdUtilisateur == int.Parse(HttpContext.Session.GetString("IdUtilisateur")));
            if (budget == null)
            {
                return NotFound();
            }

            return View(budget);
        }

        // POST: Budget/Delete/5
        [HttpPost, ActionName("Delete")]
        [ValidateAntiForgeryToken]
        public IActionResult DeleteConfirmed(int id)
        {
            if (HttpContext.Session.GetString("IdUtilisateur") == null)
            {
                return RedirectToAction("Login", "Compte");
            }
            // This delete uses synchronous Find and SaveChanges. A missing or foreign id removes
            // nothing, yet the save still runs and the user is redirected.
            var budget = _context.Bugdets.Find(id);
            if (budget != null && budget.IdUtilisateur == int.Parse(HttpContext.Session.GetString("IdUtilisateur")))
            {
                _context.Bugdets.Remove(budget);
            }

            _context.SaveChanges();
            // Here nameof(budget) names the local variable; its text is again "budget", the list
            // action.
            return RedirectToAction(nameof(budget));
        }

        // Libère le contexte à la fin de la requête
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _context.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
